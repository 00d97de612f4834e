/*
 * A shop button for one shape. SetupButton binds it to its list, index and shape data, then draws
 * it. RefreshGraphics shows the sprite when the shape's flag is set and the interstitial text when
 * it is not. A delayed routine gives play control back to the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_Button_Shape : MonoBehaviour
{
    public int skinNumber;
    public Shape_Data relatedShape;
    public Holder_UIScene[] scenesToClose;
    public Image selectedSprite;
    public Image skinSprite;
    public UI_ShapeList currentShapeList;
    public Color[] stateColors;
    public Gradient unloCkGrad;
    public GameObject[] objToEnableOnClick;
    public TextMeshProUGUI interDotText;
    public TextMeshProUGUI newText;

    int objRotation;

    public void SetupButton(UI_ShapeList _shapeList, int _number, Shape_Data _data)
    {
        currentShapeList = _shapeList;
        skinNumber = _number;
        relatedShape = _data;
        RefreshGraphics();
    }

    public void NewState(bool _state)
    {
        newText.enabled = _state;
    }
    /// <summary>
    /// The shape's relatedBool selects the unlocked look; stateColors must hold at least two
    /// entries, 0 for unlocked and 1 for locked.
    /// </summary>
    public void RefreshGraphics()
    {
        if (relatedShape.relatedBool.runtimeValue)
        {
            skinSprite.sprite = relatedShape.skinSprite;
            skinSprite.color = Color.white;
            skinSprite.enabled = true;
            interDotText.enabled = false;
            selectedSprite.color = stateColors[0];
        }
        else
        {
            skinSprite.sprite = relatedShape.skinSpriteLocked;
            skinSprite.color = new Color(.1f, .1f, .1f);
            // The locked sprite is set and tinted but stays hidden, with interDotText shown in its
            // place.
            skinSprite.enabled = false;
            interDotText.enabled = true;
            selectedSprite.color = stateColors[1];
        }
    }

    /// <summary>
    /// Waits 0.1 s before setting PlayerClick's playerCanPlay flag back to true.
    /// </summary>
    private IEnumerator DelayedCanPlay()
    {
        yield return new WaitForSeconds(.1f);
        PlayerClick.instance.playerCanPlay.runtimeValue = true;

    }
}
