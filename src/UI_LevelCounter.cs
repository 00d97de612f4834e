/*
 * Builds a row of level-progress markers under parentRT and colors them by the current phase.
 * CreateLevelImages clears any earlier markers, then either shows the boss image in boss mode or
 * creates one marker per level part plus a destination marker. It finally applies the current
 * phase through AdaptCurrentCompletion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelCounter : MonoBehaviour
{
    public List<Image> listOfLevelImages = new List<Image>();
    public Image levelImage;
    public Image destImage;

    public GameObject bossImage;
    public GameObject levelTextObj;

    public RectTransform parentRT;

    public Image destImageIG;

    public Color[] activeColors;

    public Variable_Int numberOfLevelParts;
    public Variable_Int currentPhase;

    public Variable_Int bossMode;

    public void AdaptCurrentCompletion(int _current)
    {
        for (int i = 0; i < listOfLevelImages.Count; i++)
        {
            // Markers up to and including _current take activeColors[0] and later ones take
            // activeColors[1], and only the current marker is enlarged: with _current 1, markers 0
            // and 1 are active and marker 1 is 40 by 40.
            listOfLevelImages[i].color = i <= _current ? activeColors[0] : activeColors[1];
            listOfLevelImages[i].GetComponent<RectTransform>().sizeDelta = i == _current ? new Vector2(40, 40) : new Vector2(25, 25);
        }
    }

    private void DestroyCurrentImages()
    {
        if (destImageIG != null)
        {
            Destroy(destImageIG.gameObject);
        }
        for (int i = 0; i < listOfLevelImages.Count; i++)
        {
            if (listOfLevelImages[i] != null)
            {
                Destroy(listOfLevelImages[i].gameObject);
            }
        }
        listOfLevelImages.Clear();
    }

    public void CreateLevelImages()
    {
        DestroyCurrentImages();

        if (Raycaster.instance.IsThisBossMode())
        {
            bossImage.SetActive(true);
            levelTextObj.SetActive(false);
        }
        else
        {
            bossImage.SetActive(false);
            levelTextObj.SetActive(true);
            for (int i = 0; i < numberOfLevelParts.runtimeValue; i++)
            {
                RectTransform newImage = Instantiate(levelImage, parentRT).GetComponent<RectTransform>();
                newImage.anchoredPosition = new Vector2(60 * i, 0);
                listOfLevelImages.Add(newImage.GetComponent<Image>());
            }
            if (numberOfLevelParts.runtimeValue > 0)
            {
                RectTransform newDestImage = Instantiate(destImage, parentRT).GetComponent<RectTransform>();
                // Markers sit 60 units apart and the destination sits 20 beyond the next step, so
                // with 3 parts the markers are at 0, 60 and 120 and the destination is at 200.
                newDestImage.anchoredPosition = new Vector2(60 * numberOfLevelParts.runtimeValue + 20, 0);
                destImageIG = newDestImage.GetComponent<Image>();
                AdaptCurrentCompletion(currentPhase.runtimeValue);
            }
        }
    }
}
