/*
 * Records where the scene object named "DefaultAvatar" starts and draws two on-screen buttons for
 * it. Drop sets its height to zero, and Reset puts back the recorded position and rotation. Reset
 * relies on Start having found the avatar; if it didn't, Reset moves the avatar to the world
 * origin with identity rotation.
 */
using UnityEngine;
using com.ootii.Actors;


public class DemoUI : MonoBehaviour
{
    /// <summary>
    /// Keeps its zero default when Start finds no avatar.
    /// </summary>
    private Vector3 mStartPosition = Vector3.zero;
    private Quaternion mStartRotation = Quaternion.identity;

    // Initialization
    private void Start()
    {
        GameObject lOpsGameController = GameObject.Find("DefaultAvatar");
        if (lOpsGameController != null)
        {
            mStartPosition = lOpsGameController.transform.position;
            mStartRotation = lOpsGameController.transform.rotation;
        }
    }

    private void Update()
    {
    }

    // Provide function calls
    void OnGUI()
    {
        // Buttons sit at x 10, 30 pixels apart vertically, each 100 by 20 pixels.
        if (GUI.Button(new Rect(10, 190, 100, 20), "Drop"))
        {
            // The avatar is looked up by name on every click, so renaming it makes both buttons do
            // nothing.
            GameObject lOpsGameController = GameObject.Find("DefaultAvatar");
            if (lOpsGameController != null)
            {
                Vector3 lPosition = lOpsGameController.transform.position;
                // Only the height changes, so (3, 5, 2) becomes (3, 0, 2).
                lPosition.y = 0;
                lOpsGameController.transform.position = lPosition;
            }
        }

        if (GUI.Button(new Rect(10, 220, 100, 20), "Reset"))
        {
            GameObject lOpsGameController = GameObject.Find("DefaultAvatar");
            if (lOpsGameController != null)
            {
                lOpsGameController.transform.position = mStartPosition;
                lOpsGameController.transform.rotation = mStartRotation;
                // The start rotation is also handed to the ActorController when the avatar has
                // one.
                ActorController lActorController = lOpsGameController.GetComponent<ActorController>();
                if (lActorController != null)
                {
                    lActorController.SetRotation(mStartRotation);
                }
            }
        }
    }
}
