/*
 * These tests walk a theory lesson. After the marker card is seen, Next and Previous step through
 * the chapter's augmentations one at a time. Each step shows that augmentation on the card with
 * its subtitle and sound. Finish, offered on the last step, returns to the menu and unlocks the
 * next chapter; leaving with Exit does not.
 */
using System.Linq;
using Xunit;

public class TheoryTests
{
    [Fact]
    public void TheoryLessonStepsThroughItsAugmentationsOnTheCard()
    {
        using var app = App.Fresh("theory1", 1);
        // Chapter 2 is open because theory1 is saved.
        var show = app.Do("click Menu/Theory", "click TheoryBG/Image/Container/2", "show");
        Assert.Equal("2. Βασικά στοιχεία", App.Text(show, "Title"));
        Assert.Equal("Image RGBA(1.000, 0.000, 0.000, 0.392)", App.Line(show, "Image"));
        // All three buttons stay off until the marker is seen.
        foreach (var button in new[] { "Next", "Previous", "Finish" })
            Assert.Equal(button + " [off]", App.Line(show, button));

        show = app.Do("card marker 0 0 1", "show");
        Assert.Equal("chapter2.1 at (0.00, 0.00, 1.00)", App.Line(show, "chapter2.1"));
        // Only one chapter augmentation shows at a time.
        Assert.Single(show.Split('\n'), l => l.StartsWith("chapter"));
        Assert.Equal("sound (sound playing) at (0.00, 0.00, 1.00)", App.Line(show, "sound"));
        Assert.Equal("2.1 Υδρογόνο", App.Text(show, "Subtitle"));
        Assert.Equal("Next [on]", App.Line(show, "Next"));

        // After Next the new augmentation follows the card to x 0.5, and the previous one goes
        // away.
        show = app.Do("click UI/Next", "card marker 0.5 0 1", "show");
        Assert.Equal("2.2 Άνθρακας", App.Text(show, "Subtitle"));
        Assert.Equal("chapter2.2 at (0.50, 0.00, 1.00)", App.Line(show, "chapter2.2"));
        Assert.Null(App.Line(show, "chapter2.1"));
        Assert.Equal("Previous [on]", App.Line(show, "Previous"));

        // Two more Next reach the last step, 2.4, where Finish turns on and Next turns off.
        show = app.Do("click UI/Next", "click UI/Next", "show");
        Assert.Equal("2.4 Οξυγόνο", App.Text(show, "Subtitle"));
        Assert.Equal("Finish [on]", App.Line(show, "Finish"));
        Assert.Equal("Next [off]", App.Line(show, "Next"));
        show = app.Do("remove marker", "show");
        Assert.Null(App.Line(show, "chapter2.4"));
        Assert.Equal("removed", App.Text(show, "Info"));

        Assert.StartsWith("scene 0\n", app.Do("click UI/Finish", "click Menu/Theory", "show"));
        Assert.Equal("3 [on]", App.Line(app.Do("show"), "3"));
    }

    [Fact]
    public void NextAndPreviousStopAtTheFirstAndLastAugmentation()
    {
        using var app = App.Fresh();
        // Chapter 1 shows a green Image here, while chapter 2 above showed red, each with alpha
        // 0.392.
        var show = app.Do("click Menu/Theory", "click TheoryBG/Image/Container/1", "card marker 0 0 1", "show");
        Assert.Equal("Image RGBA(0.000, 1.000, 0.000, 0.392)", App.Line(show, "Image"));
        Assert.Contains("no active button UI/Previous", app.Do("click UI/Previous"));
        // From 1.1 only three Next are possible, so the fourth prints the no-active-button message
        // and the subtitle stays 1.4.
        show = app.Do("click UI/Next", "click UI/Next", "click UI/Next", "click UI/Next", "show");
        Assert.Contains("no active button UI/Next", show);
        Assert.Equal("1.4 Ομάδες", App.Text(show, "Subtitle"));
        show = app.Do("click UI/Previous", "click UI/Previous", "click UI/Previous", "show");
        Assert.Equal("1.1 Σημασία συμβόλων", App.Text(show, "Subtitle"));
        Assert.Equal("Previous [off]", App.Line(show, "Previous"));
        Assert.Equal("Next [on]", App.Line(show, "Next"));

        // Leaving with Exit instead of Finish leaves chapter 2 locked.
        app.Do("click UI/Exit", "click Menu/Theory");
        Assert.Equal("2 [off]", App.Line(app.Do("show"), "2"));
    }
}
