/*
 * Label that rewrites its Text every frame as the prefix followed by JalvaTix.BestScore, so score
 * changes show up without any event wiring.
 */
using Juicy;

using UnityEngine;
using UnityEngine.UI;

namespace JalvaTixSample
{

    [AddComponentMenu(Category.JalvaTixSample + "/" + nameof(Button_BestScore))]
    public class Button_BestScore : MonoBehaviour
    {

        public Text textComponent;
        public string prefix = "Best Score = ";

        void Update()
        {
            UpdateDisplay();
        }
        
        void UpdateDisplay()
        {
            textComponent.text = prefix + JalvaTix.BestScore;
        }

    }

}
