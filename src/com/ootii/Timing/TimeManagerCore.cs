/*
 * Keeps a scene-surviving object that initializes TimeManager in Awake, then calls
 * TimeManager.Update at the end of every frame.
 */
using UnityEngine;

namespace com.ootii.Timing
{
    public class TimeManagerCore : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            TimeManager.Initialize();
        }

        public System.Collections.IEnumerator Start()
        {
            // One instance is reused, so no new yield object is allocated each frame.
            WaitForEndOfFrame lWaitForEndOfFrame = new WaitForEndOfFrame();
            while (true)
            {
                yield return lWaitForEndOfFrame;
                TimeManager.Update();
            }
        }

    }
}
