/*
 * This test plays the AR sandbox by moving the camera to aim its forward ray at elements of the
 * periodic table laid on the table card, then selects them. Each selection replaces the table with
 * that element's augmentation and a sound, and Back brings the table back. Removing the card, Exit
 * and Close are checked last.
 */
using Xunit;

public class SandboxTests
{
    [Fact]
    public void SandboxShowsTheSelectedElementOnTheCard()
    {
        using var app = App.Fresh("odigies3", 1);
        // From (5, 5, 0) the camera's ray misses every element, so nothing is selected.
        var show = app.Do("click Menu/AR", "camera 5 5 0", "card table 0 0 1", "show");
        Assert.Equal("periodic1 at (0.00, 0.00, 1.00)", App.Line(show, "periodic1"));

        // Aiming at (1.4, -0.1) hits the element at that spot and fills the title.
        show = app.Do("camera 1.4 -0.1 0", "show");
        Assert.Equal("Άζωτο selected at (1.40, -0.10, 1.00)", App.Line(show, "Άζωτο"));
        Assert.Equal("Άζωτο", App.Text(show, "Title"));
        Assert.Equal("Select [on]", App.Line(show, "Select"));
        show = app.Do("camera 5 5 0", "show");
        Assert.Equal("Άζωτο default at (1.40, -0.10, 1.00)", App.Line(show, "Άζωτο"));
        Assert.Equal("", App.Text(show, "Title"));
        Assert.Equal("Select [off]", App.Line(show, "Select"));

        foreach (var (camera, augmentation) in new[] { ("1.4 -0.1", "chapter2.3"), ("0 -0.3", "chapter4.3"), ("1.7 0", "helium") })
        {
            show = app.Do("camera " + camera + " 0", "click UI/Select", "show");
            Assert.Equal(augmentation + " at (0.00, 0.00, 1.00)", App.Line(show, augmentation));
            Assert.Equal("sound (sound playing) at (0.00, 0.00, 1.00)", App.Line(show, "sound"));
            Assert.Null(App.Line(show, "periodic1"));
            Assert.NotNull(App.Line(app.Do("click UI/Back", "show"), "periodic1"));
        }
        // Removing the card while an augmentation shows hides it and sets Info.
        show = app.Do("camera 1.7 0 0", "click UI/Select", "remove table", "show");
        Assert.Null(App.Line(show, "helium"));
        Assert.Equal("removed", App.Text(show, "Info"));

        // Exit and Close both go back to scene 0.
        Assert.StartsWith("scene 0\n", app.Do("click UI/Exit", "show"));
        Assert.StartsWith("scene 0\n", app.Do("click Menu/AR", "click UI/Close", "show"));
    }
}
