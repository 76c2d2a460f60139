using System;
using System.Linq;
using UnityEngine;
using Vuforia;


/// <summary>
/// Loads the per-project dataset from persistent storage once Vuforia has started, then moves the
/// scene's "ImageTarget" object under the newly created dynamic trackable.
/// </summary>
public class ActivateTargetDinamic : MonoBehaviour
{

    void OnEnable()
    {
        VuforiaARController.Instance.RegisterVuforiaStartedCallback(LoadByDefault);
    }

    void OnDisable()
    {
        VuforiaARController.Instance.UnregisterVuforiaStartedCallback(LoadByDefault);
    }

    /// <summary>
    /// Runs as the Vuforia-started callback, so the tracker exists by the time this executes; it
    /// can still return null, and then nothing is loaded.
    /// </summary>
    void LoadByDefault()
    {
        ObjectTracker trackerBase = TrackerManager.Instance.GetTracker<ObjectTracker>();

        if (trackerBase == null)
        {
            Debug.LogError(" Tracker not created	");
            return;
        }


        // Destroy any previous DataSets
        trackerBase.DestroyAllDataSets(false);

        DataSet dataSetUserDef = trackerBase.CreateDataSet();


        // The file name comes from StaticData.CurrentAppInfo.id, so CurrentAppInfo must be set
        // before this component is enabled.
        string path = Application.persistentDataPath + "/" + StaticData.CurrentAppInfo.id + ".xml";
        // Load the dataset
        if (!dataSetUserDef.Load(path, VuforiaUnity.StorageType.STORAGE_ABSOLUTE))
        {
            // ERROR_DATASET_NOT_EXISTS
            Debug.LogError("Failed to load data set " + path);
            return;
        }
        else
            Debug.Log("	Load OK!");


        // Stopping the tracker shuts off the tracker's camera feed. If you don't stop and restart 
        // the tracker, you risk stretching the ar camera feed because after activating the
        // dataset vuforia might think it needs to reconfigure the camera's aspect ratio.
        trackerBase.Stop();


        // Activate the newly loaded dataset
        if (!trackerBase.ActivateDataSet(dataSetUserDef))
        {
            // A failed activation is only logged; the tracker is still started and the target
            // search below still runs.
            Debug.Log("<color=yellow>" + "Failed to Activate DataSet: " + "</color>");
        }


        // Start the tracker.
        if (!trackerBase.Start())
        {
            Debug.Log("<color=yellow>" + "Tracker Failed to Start." + "</color>");
        }
        else
        {
            Debug.Log("<color=yellow>" + "Tracker Started." + "</color>");
        }

        // get all new targets
        var trackables = TrackerManager.Instance.GetStateManager().GetTrackableBehaviours();

        // get the image target object from the scene
        GameObject imageTarget = GameObject.Find("ImageTarget");



        // destroy all old components
        foreach (Component comp in imageTarget.GetComponents<Component>())
        {
            // Make sure to delete the event handler and the turn-off behaviour
            if (!(comp is Transform))
            {
                // Strips every component except Transform, because a GameObject cannot exist
                // without its Transform; the event handlers are added to the new trackable
                // instead.
                UnityEngine.Object.Destroy(comp);
            }

        }


        // Re-attach all children
        foreach (TrackableBehaviour trackable in trackables)
        {
            // Trackables created from a loaded dataset carry this default name, which tells them
            // apart from targets already placed in the scene.
            if (trackable.name == "New Game Object")
            {
                trackable.gameObject.name = "DynamicImageTarget-" + trackable.TrackableName;
                trackable.gameObject.AddComponent<DefaultTrackableEventHandler>();
                trackable.gameObject.AddComponent<TurnOffBehaviour>();




                // move the target
                trackable.transform.position = imageTarget.transform.position;
                // The image target becomes a child of every matching trackable in turn, so with
                // several new targets it ends up under the last one.
                imageTarget.transform.SetParent(trackable.transform);

            }
        }
    }
}

[Serializable]
public class AppInfo
{

    public AppInfo()
    {
    }

    public Position_class position;

    public string name;

    public Image_class image;

    public string date;

    public int dataVersion;

    public string customer;

    public string dataUrl;

    public string description;

    public string id;

    /// <summary>
    /// JsonUtility only fills public serializable fields whose names match the JSON keys, so the
    /// field names here must stay the same as the JSON.
    /// </summary>
    public static AppInfo CreateAppInfoFromjson(string jsonString)
    {

        return JsonUtility.FromJson<AppInfo>(jsonString);
    }
}

[Serializable]
public class Position_class
{
    public float lat = 0;
    public float lng = 0;

    public Position_class()
    {
    }
}

[Serializable]
public class Image_class
{
    public string hash;

    public string url;

    public string @ref;
    public static Image_class CreateAppInfoFromjson(string jsonString)
    {

        return JsonUtility.FromJson<Image_class>(jsonString);
    }

    public Image_class()
    {
    }
}


[Serializable]
public class AppInfoList
{
    public AppInfo[] list;

    public AppInfoList(AppInfo[] appInfoList)
    {
        list = appInfoList;

    }

    public static AppInfoList CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<AppInfoList>(jsonString);
    }
}
