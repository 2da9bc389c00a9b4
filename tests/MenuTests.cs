/*
 * These tests check the main menu: which chapter buttons are on for given saved progress, and the
 * instruction dialogs, which a ticked toggle can hide across restarts. They also cover the cards
 * button and the animated atom, logo and cube on the menu. Tests that build an App with new
 * instead of Fresh keep the progress saved by the previous process.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Builds the expected `show` fragment: the panel, its Image and Container, then buttons 1, 2
    /// and so on, each with its state and fixed indentation.
    /// </summary>
    static string Buttons(string panel, params string[] states) =>
        panel + "\n  Image\n    Container\n" + string.Concat(states.Select((s, i) => "      " + (i + 1) + " [" + s + "]\n"));

    [Fact]
    public void ProgressLocksChapters()
    {
        using (var app = App.Fresh())
        {
            var output = app.Do("click Menu/Theory", "show", "click Menu/Askisis", "show");
            // On fresh progress only the first of the five theory and four exercise chapters is
            // on.
            Assert.Contains(Buttons("TheoryBG", "on", "off", "off", "off", "off"), output);
            Assert.Contains(Buttons("AskisisBG", "on", "off", "off", "off"), output);
            Assert.DoesNotContain("Exception", output);
        }
        using (var app = App.Fresh("theory1", 1, "askisis1", 1))
        {
            var output = app.Do("click Menu/Theory", "click Menu/Askisis", "show");
            Assert.Contains(Buttons("TheoryBG", "on", "on", "off", "off", "off"), output);
            Assert.Contains(Buttons("AskisisBG", "on", "on", "off", "off"), output);
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void InstructionDialogsCanBeDismissedForGood()
    {
        using (var app = App.Fresh())
        {
            Assert.NotNull(App.Line(app.Do("click Menu/Theory", "show"), "odigiesTheory"));
            // Ticking the toggle before OK hides the dialog.
            Assert.Null(App.Line(app.Do("toggle odigiesTheory/Toggle", "click odigiesTheory/OK", "show"), "odigiesTheory"));
        }
        // A new App, without Fresh, restarts the process with the preferences saved above, which
        // shows the dismissal persists.
        using (var app = new App())
        {
            Assert.Null(App.Line(app.Do("click Menu/Theory", "show"), "odigiesTheory"));
            Assert.NotNull(App.Line(app.Do("click Menu/Askisis", "show"), "odigiesAskisis"));
            Assert.Null(App.Line(app.Do("toggle odigiesAskisis/Toggle", "click odigiesAskisis/OK", "show"), "odigiesAskisis"));
        }
        using (var app = new App())
        {
            Assert.Null(App.Line(app.Do("click Menu/Askisis", "show"), "odigiesAskisis"));
            Assert.NotNull(App.Line(app.Do("click Menu/AR", "show"), "odigiesAR"));
            // After OK, the AR dialog leads on to scene 3.
            Assert.StartsWith("scene 3\n", app.Do("toggle odigiesAR/Toggle", "click odigiesAR/OK", "show"));
        }
        using (var app = new App())
            Assert.StartsWith("scene 3\n", app.Do("click Menu/AR", "show"));
    }

    [Fact]
    public void OkMarksTheFirstDialogWhoseToggleIsTicked()
    {
        using (var app = App.Fresh())
        {
            app.Do("click Menu/Theory", "click odigiesTheory/OK");
            app.Do("click Menu/Askisis", "toggle odigiesAskisis/Toggle", "click odigiesAskisis/OK");
            Assert.StartsWith("scene 3\n", app.Do("click Menu/AR", "toggle odigiesAR/Toggle", "click odigiesAR/OK", "show"));
        }
        using (var app = new App())
        {
            // Only the exercise dialog stays hidden after the restart, although the AR toggle was
            // ticked too; the theory dialog was dismissed without its toggle.
            var show = app.Do("click Menu/Theory", "click Menu/Askisis", "click Menu/AR", "show");
            Assert.NotNull(App.Line(show, "odigiesTheory"));
            Assert.Null(App.Line(show, "odigiesAskisis"));
            Assert.NotNull(App.Line(show, "odigiesAR"));
        }
    }

    [Fact]
    public void CardsButtonOpensTheMarkerCardsAddress()
    {
        using var app = App.Fresh();
        // OpenURL only prints in the stub, so the address shows up in the output.
        Assert.Contains("OpenURL https://downloads.example/shared/marker-cards\n", app.Do("click Menu/Cards"));
    }

    [Fact]
    public void MenuAtomPullsItsParticlesTogetherThenStops()
    {
        using var app = App.Fresh();
        var start = app.Do("show");
        // At 0.02 s a frame, these waits are 100, 200 and 50 frames.
        var moving = app.Do("wait 2", "show");
        var stopped = app.Do("wait 4", "show");
        var later = app.Do("wait 1", "show");
        foreach (var particle in new[] { "proton0", "proton1", "neutron0", "neutron1", "electron0", "electron1" })
        {
            Assert.StartsWith(particle + " at (", App.Line(start, particle));
            Assert.NotEqual(App.Line(start, particle), App.Line(moving, particle));
            // By 6 s the particles have stopped: the lines at 6 s and 7 s match.
            Assert.Equal(App.Line(stopped, particle), App.Line(later, particle));
        }
        // The atom keeps turning after its particles stop, and the first component of its rotation
        // stays 0.
        Assert.NotEqual(App.Line(stopped, "atom"), App.Line(later, "atom"));
        Assert.Contains(" turned (0.00, ", App.Line(later, "atom"));
        foreach (var show in new[] { start, moving, stopped })
            Assert.InRange(float.Parse(Regex.Match(App.Line(show, "logo"), @"logo at \(.*?, (.*?),").Groups[1].Value), 3f, 3.5f);
        Assert.NotEqual(App.Line(start, "logo"), App.Line(moving, "logo"));
        Assert.Equal("cube (animation playing)", App.Line(start, "cube"));
    }
}
