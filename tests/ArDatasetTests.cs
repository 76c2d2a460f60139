/*
 * Checks what the controller does with a project's dataset at start. With no XML for the project,
 * it logs the failed load and leaves ImageTarget in place with its components. With a two-target
 * XML, it makes one object per target and moves ImageTarget under the second.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

public class ArDatasetTests : SceneTest
{
    [Fact]
    public void DatasetMovesImageTargetUnderItsNewTrackables()
    {
        var log = Output(() =>
        {
            scene.controller.OnStart();
            Frames(2);
        });
        Assert.Contains("Failed to load data set " + Application.persistentDataPath + "/test-no-dataset.xml", log);
        // The RectTransform plus the TrackableBehaviour and DefaultTrackableEventHandler that
        // ModuleScene added.
        Assert.Equal(3, scene.imageTarget.GetComponents<Component>().Length);
        Assert.Null(scene.imageTarget.transform.parent);
        scene.controller.OnBack();

        StaticData.CurrentAppInfo = new AppInfo { id = "test-two-targets" };
        var path = Application.persistentDataPath + "/test-two-targets.xml";
        File.WriteAllText(path, "<QCARConfig><Tracking><ImageTarget name=\"front\" size=\"1 1\"/><ImageTarget name=\"back\" size=\"1 1\"/></Tracking></QCARConfig>");
        // Vuforia has started, so the callback comes at once, before OnStart activates ImageTarget.
        scene.imageTarget.SetActive(true);
        scene.controller.OnStart();
        Frames(1);
        File.Delete(path);

        var targets = new[] { GameObject.Find("DynamicImageTarget-front"), GameObject.Find("DynamicImageTarget-back") };
        scene.roots.AddRange(targets);
        Assert.Same(targets[1].transform, scene.imageTarget.transform.parent);
        // Only the transform remains, so loading the dataset removed both tracking components from
        // ImageTarget.
        Assert.IsType<RectTransform>(scene.imageTarget.GetComponents<Component>().Single());
        Assert.All(targets, t => Assert.NotNull(t.GetComponent<DefaultTrackableEventHandler>()));
        Assert.All(targets, t => Assert.NotNull(t.GetComponent<TurnOffBehaviour>()));
    }
}
