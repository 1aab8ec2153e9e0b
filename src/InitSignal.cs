using UnityEngine;
using SA.Common.Pattern;

public class InitSignal : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Runs once, before this object's first frame in the scene.
        Singleton<GoogleCloudMessageService>.Instance.InitOneSignalNotifications();


    }

    // Update is called once per frame
    void Update()
    {

    }
}
