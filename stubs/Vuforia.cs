// Stand-in for Vuforia, the AR camera and tracking of a device (not rebuilt here): it starts a frame after
// a callback is registered, loads a dataset's image target names from its XML and makes a trackable for
// each; with no camera, nothing is ever tracked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace Vuforia
{
    public class VuforiaARController
    {
        public static readonly VuforiaARController Instance = new VuforiaARController();

        bool starting;
        bool started;
        Action onStarted;

        public void RegisterVuforiaStartedCallback(Action callback)
        {
            if (started)
            {
                callback();
                return;
            }
            onStarted += callback;
            if (!starting)
            {
                starting = true;
                Engine.Run(Starting());
            }
        }

        public void UnregisterVuforiaStartedCallback(Action callback)
        {
            onStarted -= callback;
        }

        IEnumerator Starting()
        {
            yield return null;
            started = true;
            onStarted?.Invoke();
        }
    }

    public class TrackerManager
    {
        public static readonly TrackerManager Instance = new TrackerManager();

        readonly ObjectTracker objectTracker = new ObjectTracker();

        public T GetTracker<T>() where T : class
        {
            return objectTracker as T;
        }

        public StateManager GetStateManager()
        {
            return new StateManager();
        }
    }

    public class StateManager
    {
        public IEnumerable<TrackableBehaviour> GetTrackableBehaviours()
        {
            return UnityEngine.Object.FindObjectsOfType<TrackableBehaviour>();
        }
    }

    public class ObjectTracker
    {
        readonly List<DataSet> dataSets = new List<DataSet>();

        public DataSet CreateDataSet()
        {
            var dataSet = new DataSet();
            dataSets.Add(dataSet);
            return dataSet;
        }

        public bool DestroyAllDataSets(bool destroyGameObjects)
        {
            // destroyGameObjects is ignored: the data sets are dropped, but objects made by
            // ActivateDataSet stay, where Vuforia destroys them when it is true.
            dataSets.Clear();
            return true;
        }

        public bool ActivateDataSet(DataSet dataSet)
        {
            if (!dataSets.Contains(dataSet) || dataSet.targetNames == null)
                return false;
            foreach (var targetName in dataSet.targetNames)
                new GameObject().AddComponent<TrackableBehaviour>().TrackableName = targetName;
            return true;
        }

        // No camera here to start or stop.
        public bool Start()
        {
            return true;
        }

        public void Stop()
        {
        }
    }

    public class DataSet
    {
        internal List<string> targetNames;

        public bool Load(string path, VuforiaUnity.StorageType storageType)
        {
            try
            {
                // Only the ImageTarget names are read; target sizes and other target kinds in the
                // XML are ignored.
                targetNames = XDocument.Load(path).Descendants("ImageTarget").Select(t => (string)t.Attribute("name")).ToList();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class VuforiaUnity
    {
        public enum StorageType
        {
            STORAGE_ABSOLUTE
        }
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public string TrackableName { get; internal set; }
    }

    public class DefaultTrackableEventHandler : MonoBehaviour
    {
    }

    public class TurnOffBehaviour : MonoBehaviour
    {
    }
}
