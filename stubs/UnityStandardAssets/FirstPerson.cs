// Stand-in for Unity Standard Assets' first-person character (FirstPersonController, MouseLook),
// written from how the game's scripts use it: walks a CharacterController with the Rewired movement
// axes, turns body (yaw) and child camera (pitch) with the look axes, and plays FMOD footsteps.
using System;
using System.Collections;
using UnityEngine;
using Rewired;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public bool canMove = true;
        public bool canRotate = true;
        public bool canInteract = true;
        public PauseMenu pauseMenu;
        public float m_WalkSpeed = 4.5f;
        public float maxWalkSpeed = 4.5f;
        public bool FootstepAudio = true;
        public MouseLook m_MouseLook = new MouseLook();

        private const string FootstepEvent = "event:/SFX/Player/PlayerFootsteps";
        private const float StepInterval = 0.5f;
        private CharacterController m_CharacterController;
        private Camera m_Camera;
        private float m_StepTimer;

        private void Start()
        {
            m_CharacterController = GetComponent<CharacterController>();
            m_Camera = GetComponentInChildren<Camera>();
            if (m_Camera != null) m_MouseLook.Init(transform, m_Camera.transform);
        }

        private void Update()
        {
            Player player = InputReference.player;
            if (player == null || (pauseMenu != null && pauseMenu.paused)) return;
            if (m_Camera == null) m_Camera = GetComponentInChildren<Camera>();
            if (m_CharacterController == null) m_CharacterController = GetComponent<CharacterController>();

            if (canRotate && m_Camera != null) m_MouseLook.LookRotation(transform, m_Camera.transform);
            if (!canMove) return;

            Vector3 input = new Vector3(player.GetAxis(InputReference.HorizontalMovement), 0f,
                                        player.GetAxis(InputReference.VerticalMovement));
            if (input.sqrMagnitude > 1f) input = input.normalized;
            if (input.sqrMagnitude == 0f) { m_StepTimer = 0f; return; }

            // Only horizontal movement is applied, with no gravity, jumping or running, unlike the
            // Standard Assets controller, which adds gravity each physics step while the character
            // is not grounded.
            Vector3 move = Quaternion.Euler(0f, transform.eulerAngles.y, 0f) * input * (m_WalkSpeed * Time.deltaTime);
            if (m_CharacterController != null && m_CharacterController.enabled) m_CharacterController.Move(move);
            else transform.position += move;

            m_StepTimer += Time.deltaTime;
            if (m_StepTimer >= StepInterval) { m_StepTimer = 0f; PlayFootstep(); }
        }

        /// <summary>Scales look speed (the game's sensitivity setting; 0 freezes the camera).</summary>
        public void AdjustSensitivity(float sensitivity) { m_MouseLook.sensitivity = sensitivity; }

        /// <summary>Coroutine for scripted walks: one footstep every interval until stopped.</summary>
        public IEnumerator PlayFootstepsEveryInterval(float interval, bool stop)
        {
            while (!stop)
            {
                PlayFootstep();
                yield return new WaitForSeconds(interval);
            }
        }

        private void PlayFootstep()
        {
            if (FootstepAudio) FMODUnity.RuntimeManager.PlayOneShot(FootstepEvent, transform.position);
        }
    }

    [Serializable]
    public class MouseLook
    {
        public float XSensitivityMOUSE = 1f, YSensitivityMOUSE = 1f;
        public float XSensitivityGAMEPAD = 1f, YSensitivityGAMEPAD = 1f;
        public int xRotInvert = 1, yRotInvert = 1;
        public float sensitivity = 2f;
        public float MinimumX = -90f, MaximumX = 90f;
        private float m_Yaw, m_Pitch;

        /// <summary>Takes the current body yaw and camera pitch as the look state.</summary>
        public void Init(Transform character, Transform camera)
        {
            m_Yaw = character.localEulerAngles.y;
            m_Pitch = ClampPitch(camera.localEulerAngles.x);
        }

        public void LookRotation(Transform character, Transform camera)
        {
            bool pad = InputReference.GetActiveController() == ControllerType.Joystick;
            float xs = pad ? XSensitivityGAMEPAD : XSensitivityMOUSE;
            float ys = pad ? YSensitivityGAMEPAD : YSensitivityMOUSE;
            m_Yaw += InputReference.player.GetAxis(InputReference.LookHorizontal) * xs * sensitivity * xRotInvert;
            // Pitch is always clamped here; Standard Assets' MouseLook clamps it only while
            // clampVerticalRotation is set.
            m_Pitch = Mathf.Clamp(m_Pitch - InputReference.player.GetAxis(InputReference.LookVertical) * ys * sensitivity * yRotInvert, MinimumX, MaximumX);
            Apply(character, camera);
        }

        /// <summary>Sets the look directly: camera pitch xRot, body yaw yRot (degrees).</summary>
        public void ManualRotationUpdate(Transform character, Transform camera, float xRot, float yRot)
        {
            m_Pitch = ClampPitch(xRot);
            m_Yaw = yRot;
            Apply(character, camera);
        }

        private void Apply(Transform character, Transform camera)
        {
            character.localRotation = Quaternion.Euler(0f, m_Yaw, 0f);
            camera.localRotation = Quaternion.Euler(m_Pitch, 0f, 0f);
        }

        // Brings an euler angle (0..360) into -180..180, then clamps it to the pitch limits.
        private float ClampPitch(float x)
        {
            x %= 360f;
            if (x > 180f) x -= 360f; else if (x < -180f) x += 360f;
            return Mathf.Clamp(x, MinimumX, MaximumX);
        }
    }
}
