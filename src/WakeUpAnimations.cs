/*
 * Animation-event hooks for the wake-up sequence: one shows memory 27, the other swaps in the
 * "Player" controller from Resources and resets body and camera rotation.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class WakeUpAnimations : MonoBehaviour
{
    public Animator fpcAnimator;
    public DisplayMemories_FPC displayMemories;

    public FirstPersonController fpc;

    public void animatorDisplayMemory()
    {
        displayMemories.memoryDisplay(27,false, 0.2f);
    }

    public void endAnimator()
    {
        fpcAnimator.runtimeAnimatorController = (Resources.Load("Player") as RuntimeAnimatorController);
        fpc.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0));
        fpc.GetComponentInChildren<Camera>().gameObject.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0, 0));
        // Init runs after the rotations are set, so mouse look starts from the new yaw and pitch.
        fpc.m_MouseLook.Init(fpc.transform, fpc.GetComponentInChildren<Camera>().transform);
    }
}
