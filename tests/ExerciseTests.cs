/*
 * These xunit tests drive the exercise chapters through the App process by sending text commands
 * and reading the printed scene. The commands open a chapter from the menu, lay marker cards in
 * front of the camera, submit answers and remove the cards. The tests then check the result text,
 * the final grade and which chapter buttons the saved progress unlocks. Each test starts its App
 * with Fresh and chosen saved progress, so the chapter it needs is already open.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class ExerciseTests
{
    /// <summary>
    /// Maps each molecule to the two element cards that build it, in the order the tests lay them:
    /// first card at x 0, second at x 0.06.
    /// </summary>
    static readonly Dictionary<string, string> pairs = new Dictionary<string, string>
    {
        ["h2o"] = "hydrogen oxygen", ["nh3"] = "hydrogen nitrogen", ["co2"] = "carbon oxygen", ["no2"] = "nitrogen oxygen",
        ["li3n"] = "nitrogen lithium", ["nah"] = "hydrogen sodium", ["ko2"] = "potassium oxygen", ["rbh"] = "hydrogen rubidium"
    };

    // Answers the questions of a card exercise, the first `right` of them with the right card; returns the results.
    static string AnswerCards(App app, int chapter, int right)
    {
        // Maps each question to its answer, built from the chapter's question and answer texts, so
        // the right card is the answer text itself.
        var answers = App.Answers(chapter);
        var asked = new HashSet<string>();
        for (int i = 1; i <= 10; i++)
        {
            var show = app.Do("show");
            // The title counts questions from 1 to 10, so the loop also checks that the chapter
            // asks exactly ten in order.
            Assert.Equal("Ερώτηση" + i + "/10", App.Text(show, "Title"));
            var question = App.Text(show, "Question");
            // Add returns false on a repeat, so this asserts that no question is asked twice.
            Assert.True(asked.Add(question));
            // After the first `right` questions the helium card is laid, which counts as wrong
            // only while helium is no question's answer.
            var card = i <= right ? answers[question] : "helium";
            // The card lies straight ahead at (0, 0, 1) and is removed before the next question,
            // so exactly one card is seen per question.
            app.Do("card " + card + " 0 0 1", "click Questions/Submit", "remove " + card);
        }
        return app.Do("show");
    }

    [Fact]
    public void ElementCardsAnswerTheQuestions()
    {
        using var app = App.Fresh();
        var show = app.Do("click Menu/Askisis", "click AskisisBG/Image/Container/1", "show");
        Assert.Equal("Submit [off]", App.Line(show, "Submit"));
        // Laying a card prints its name, which is the line this checks.
        Assert.Contains("oxygen\n", app.Do("card oxygen 0 0 1"));
        show = app.Do("show");
        Assert.Equal("oxygen", App.Text(show, "Result"));
        Assert.Equal("oxygen at (0.00, 0.00, 1.00)", App.Line(show, "oxygen"));
        Assert.Equal("Submit [on]", App.Line(show, "Submit"));
        // Lose comes before remove here, and the test expects the result to empty and Submit to
        // turn off.
        show = app.Do("lose oxygen", "show");
        Assert.Equal("", App.Text(show, "Result"));
        Assert.Equal("Submit [off]", App.Line(show, "Submit"));
        app.Do("remove oxygen");

        show = AnswerCards(app, 1, 10);
        // Splitting on the green result text gives one more piece than there are matches, so 11
        // pieces mean 10 green results.
        Assert.Equal(10, show.Split("\"Σωστό\" RGBA(0.000, 1.000, 0.000, 1.000)").Length - 1);
        Assert.Contains("\"Σωστή απάντηση: Υδρογόνο (H)\"", show);
        Assert.Equal("Τελικός βαθμός: 100%", App.Text(show, "Grade"));
        Assert.StartsWith("scene 0\n", app.Do("click Results/Back", "click Menu/Askisis", "show"));
        // Passing chapter 1 turns on the button of chapter 2.
        Assert.Equal("2 [on]", App.Line(app.Do("show"), "2"));
    }

    [Fact]
    public void HalfTheAnswersRightPassesTheChapter()
    {
        // Grade is `right` × 10 percent: 5 right gives 50% and opens chapter 4, while 4 right
        // gives 40% and leaves it locked.
        foreach (var (right, passed) in new[] { (5, "on"), (4, "off") })
        {
            using var app = App.Fresh("askisis2", 1);
            app.Do("click Menu/Askisis", "click AskisisBG/Image/Container/3");
            var show = AnswerCards(app, 3, right);
            Assert.Equal("Τελικός βαθμός: " + right * 10 + "%", App.Text(show, "Grade"));
            Assert.Contains("\"Λάθος\" RGBA(1.000, 0.000, 0.000, 1.000)", show);
            app.Do("click Results/Back", "click Menu/Askisis");
            Assert.Equal("4 [" + passed + "]", App.Line(app.Do("show"), "4"));
        }
    }

    [Fact]
    public void TwoCardsTogetherBuildTheMolecule()
    {
        using var app = App.Fresh("askisis3", 1);
        var answers = App.Answers(4);
        app.Do("click Menu/Askisis", "click AskisisBG/Image/Container/4");
        for (int i = 1; i <= 4; i++)
        {
            var molecule = answers[App.Text(app.Do("show"), "Question")];
            var cards = pairs[molecule].Split(' ');
            // The cards lie 0.06 apart, and the wait of 0.1 s (five frames of 0.02 s) lets the
            // molecule form.
            var show = app.Do("card " + cards[0] + " 0 0 1", "card " + cards[1] + " 0.06 0 1", "wait 0.1", "show");
            Assert.Equal(molecule, App.Text(show, "Result"));
            // The molecule sits midway between the cards: (0 + 0.06) / 2 = 0.03.
            Assert.Equal(molecule + " at (0.03, 0.00, 1.00)", App.Line(show, molecule));
            // Moving the second card to x 1 parts the pair, so the molecule and the result go
            // away.
            show = app.Do("card " + cards[1] + " 1 0 1", "wait 0.1", "show");
            Assert.Equal("", App.Text(show, "Result"));
            Assert.Null(App.Line(show, molecule));
            // The pair is joined again before Submit, since the answer is the molecule shown at
            // that moment.
            app.Do("card " + cards[1] + " 0.06 0 1", "wait 0.1", "click Questions/Submit", "remove " + cards[0], "remove " + cards[1]);
        }
        var results = app.Do("show");
        Assert.Equal("Τελικός βαθμός: 100%", App.Text(results, "Grade"));
        foreach (var answer in new[] { "Li + N", "Na + H", "K + O", "Rb + H" })
            Assert.Contains("\"Σωστή απάντηση: " + answer + "\"", results);
        Assert.StartsWith("scene 0\n", app.Do("click Results/Back", "show"));
    }

    [Fact]
    public void EachPairOfCardsMakesItsOwnMoleculeAndNoOther()
    {
        using var app = App.Fresh("askisis1", 1);
        app.Do("click Menu/Askisis", "click AskisisBG/Image/Container/2");
        // An extra pair, carbon with hydrogen, expects an empty result: cards outside the list
        // build nothing.
        foreach (var (molecule, cards) in pairs.Append(new KeyValuePair<string, string>("", "carbon hydrogen")))
        {
            var card = cards.Split(' ');
            // Both cards are removed after each pair, so no leftover card joins the next pair.
            var show = app.Do("card " + card[0] + " 0 0 1", "card " + card[1] + " 0.06 0 1", "wait 0.1", "show", "remove " + card[0], "remove " + card[1]);
            Assert.Equal(molecule, App.Text(show, "Result"));
        }
    }
}
