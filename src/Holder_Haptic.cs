/*
 * An asset whose PlayHaptic method checks the runtime value of a shared haptic-enabled flag.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Holder_Haptic", menuName = "Holder/Holder_Haptic")]
public class Holder_Haptic : ScriptableObject
{
    public Variable_Bool hapticEnabledVar;
    public void PlayHaptic()
    {
        if (hapticEnabledVar.runtimeValue)
        {
        }
    }
}
