/*
 * Awards one to three stars from the remaining lives on a hearts_killers object, removes the stars
 * that were not earned and saves progress in PlayerPrefs under keys made from scene indices.
 * Update then plays the reveal: each remaining star shrinks from scale 8 to 2 in turn, and the
 * next one is switched on only when the previous one finishes. Field i holds the star being
 * animated; any value above 3 stops the animation.
 */
using UnityEngine;

public class Win_menu : MonoBehaviour {

    public GameObject star1, star2, star3;
    int count;
    /// <summary>
    /// 1, 2 and 3 select star1, star2 and star3; 5 means no further star exists.
    /// </summary>
    int i = 1;

    void Start()
    {
        // Lives below 2 give one star, exactly 2 give two, above 2 give three; for example 3 lives
        // give count 3.
        if (FindObjectOfType<hearts_killers>().lives < 2)
        {
            count = 1;
        }
        else if (FindObjectOfType<hearts_killers>().lives > 2)
        {
            count = 3;
        }
        else
        {
            count = 2;
        }


        if (count < 3)
        {
            Destroy(star3);
        }
        if (count < 2)
        {
            Destroy(star2);
        }

        star1.transform.localScale = new Vector3(8, 8, 1);

        if (star2 != null)
        {
            star2.transform.localScale = new Vector3(8, 8, 1);
            // Kept hidden until the star before it finishes shrinking.
            star2.active = false;
        }
        if (star3 != null)
        {
            star3.transform.localScale = new Vector3(8, 8, 1);
            star3.active = false;
        }

        // The previous scene index stores stars plus one, so the stored value minus one is
        // compared with count. A missing key reads 0, giving -1, so the first result is always
        // written. A stored 2 (one star) with count 3 is replaced by 4.
        if (PlayerPrefs.GetInt(string.Format("{0}", Application.loadedLevel - 1)) - 1 < count)
        {
            PlayerPrefs.SetInt(string.Format("{0}", Application.loadedLevel - 1), count + 1);
        }

        // The current scene index is set to 1 only if absent, so a higher saved value stays.
        if (!PlayerPrefs.HasKey(string.Format("{0}", Application.loadedLevel)))
        {
            PlayerPrefs.SetInt(string.Format("{0}",Application.loadedLevel),1);
        }


    }

	// Update is called once per frame
    void Update()
    {

        if (i == 1)
        {
            // Shrinks 6 units per second, so going from 8 to below 2 takes about one second.
            star1.transform.localScale -= new Vector3(Time.deltaTime * 6, Time.deltaTime * 6, 0);
            if (star1.transform.localScale.x < 2)
            {
                star1.transform.localScale = new Vector3(2, 2, 1);
                if (star2 != null)
                {
                    star2.active = true;
                    i++;
                }
                else
                {
                    // 5 matches no branch, so the animation ends when no later star exists.
                    i = 5;
                }
            }
        }

        if (i == 2)
        {
            star2.transform.localScale -= new Vector3(Time.deltaTime * 6, Time.deltaTime * 6, 0);
            if (star2.transform.localScale.x < 2)
            {
                star2.transform.localScale = new Vector3(2, 2, 1);
                if (star3 != null)
                {
                    star3.active = true;
                    i++;
                }
                else
                {
                    i = 5;
                }
            }
        }

        if (i == 3)
        {
            star3.transform.localScale -= new Vector3(Time.deltaTime * 6, Time.deltaTime * 6, 0);
            if (star3.transform.localScale.x < 2)
            {
                star3.transform.localScale = new Vector3(2, 2, 1);
                i++;
            }
        }

	}
}
