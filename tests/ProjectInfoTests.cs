/*
 * Checks that the JSON factory methods of AppInfoList, AppInfo and Image_class fill their fields
 * from JSON text, including the nested position and image objects.
 */
using Xunit;

public class ProjectInfoTests
{
    [Fact]
    public void ProjectsAndImageAreReadFromJson()
    {
        var projects = AppInfoList.CreateFromJSON(
            "{\"list\":[{\"id\":\"a1\",\"name\":\"North house\",\"dataVersion\":3,\"position\":{\"lat\":59.5,\"lng\":18.25}," +
            "\"image\":{\"hash\":\"h1\",\"url\":\"https://files.example/a1.jpg\",\"ref\":\"front\"}},{\"id\":\"b2\",\"name\":\"South house\"}]}");

        Assert.Equal(new[] { "a1", "b2" }, new[] { projects.list[0].id, projects.list[1].id });
        Assert.Equal("North house", projects.list[0].name);
        Assert.Equal(3, projects.list[0].dataVersion);
        // The lat and lng values are exact binary fractions, so comparing them as float equality
        // is exact.
        Assert.Equal(59.5f, projects.list[0].position.lat);
        Assert.Equal(18.25f, projects.list[0].position.lng);
        Assert.Equal("front", projects.list[0].image.@ref);
        // A project whose JSON has no image key gets a null image.
        Assert.Null(projects.list[1].image);

        var image = Image_class.CreateAppInfoFromjson("{\"hash\":\"h2\",\"url\":\"https://files.example/b2.jpg\",\"ref\":\"back\"}");
        Assert.Equal("h2", image.hash);
        Assert.Equal("https://files.example/b2.jpg", image.url);
        Assert.Equal("back", image.@ref);
        // AppInfo is read directly here, without a surrounding list.
        Assert.Equal("c3", AppInfo.CreateAppInfoFromjson("{\"id\":\"c3\",\"name\":\"East house\"}").id);
    }
}
