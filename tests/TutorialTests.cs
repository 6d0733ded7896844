/*
 * Drives the tutor component through its home and school tutorials, checking the chapter shown,
 * the step counter in StaticVariables.tutor, whether the key is visible and the saved
 * TutorialProgress value. Tutorial builds the component on an inactive object and fills its fields
 * before activating it, so its Unity startup runs with them set. Shown reads which chapter is
 * active, and Next advances the steps that no test call triggers. Each test starts from
 * Build.Fresh so static and saved state don't carry over.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>The tutorial canvas with its chapters as children, the level's key and the swipe hint.</summary>
    static tutor Tutorial(bool school, int chapters)
    {
        var tutorial = Build.Inactive("tutorial").AddComponent<tutor>();
        tutorial.school_level = school;
        tutorial.once = new bool[6];
        tutorial.chapters = Enumerable.Range(0, chapters).Select(i => Build.Obj("chapter" + i, tutorial.transform)).ToArray();
        foreach (var chapter in tutorial.chapters) chapter.SetActive(false);
        // key is a non-public field, so it is set through reflection; it starts inactive so the
        // tests can see when the tutorial shows it.
        typeof(tutor).GetField("key", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tutorial, Build.Inactive("key"));
        Build.Fill(tutorial).gameObject.SetActive(true);
        Build.Frames();
        return tutorial;
    }

    /// <summary>
    /// Chapters are named "chapter" plus their index, so character 7 is the digit: "chapter4" gives
    /// '4' - '0' = 4. Single throws unless exactly one chapter is active.
    /// </summary>
    static int Shown(tutor tutorial) => tutorial.chapters.Single(c => c.activeSelf).name[7] - '0';

    static GameObject Key() => Engine.Objects().Single(g => g.name == "key");

    // Steps that no script here raises are stepped by the tutorial's own "0" key.
    static void Next()
    {
        Engine.PressKey("0");
        Build.Frames();
    }

    [Fact]
    public void TheHomeTutorialRunsThroughTheKeyAndIsSaved()
    {
        Build.Fresh();
        var tutorial = Tutorial(false, 9);
        // The counter runs one ahead of the shown chapter index throughout, as (5, 4) and (9, 8)
        // below confirm.
        Assert.Equal((1, 0), (StaticVariables.tutor, Shown(tutorial)));
        Assert.True(tutorial.swipeBG.activeSelf);
        Next();
        Next();
        tutorial.action_button_press();
        Build.Frames();
        Assert.False(Key().activeSelf);
        tutorial.dodge_right();
        Build.Frames();
        Assert.Equal((5, 4), (StaticVariables.tutor, Shown(tutorial)));
        Assert.True(Key().activeSelf && !tutorial.swipeBG.activeSelf);
        Next();
        tutorial.weapon_store();
        Build.Frames();
        tutorial.ball_selection();
        Build.Frames();
        // Progress is still unsaved one step before the end and is written only by the last step.
        Assert.Equal(0, PlayerPrefs.GetInt("TutorialProgress", 0));
        tutorial.upgrade_selection();
        Build.Frames();
        Assert.Equal((9, 8), (StaticVariables.tutor, Shown(tutorial)));
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialProgress", 0));
    }

    [Fact]
    public void ThreeBrokenPotsShowTheKey()
    {
        Build.Fresh();
        Tutorial(false, 9);
        // Three broken pots on the next frame jump the counter to 5 and show the key without the
        // earlier steps.
        StaticVariables.number_of_pots_broken = 3;
        Build.Frames();
        Assert.True(Key().activeSelf);
        Assert.Equal(5, StaticVariables.tutor);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void ADoneHomeTutorialIsSkippedAndTheKeyShownAlsoAfterTheSchoolOne(int progress)
    {
        Build.Fresh();
        PlayerPrefs.SetInt("TutorialProgress", progress);
        var tutorial = Tutorial(false, 9);
        // Unity's overloaded == reports a destroyed component as null, so a saved progress of 1 or
        // 2 makes the tutorial remove itself while still showing the key.
        Assert.True(tutorial == null);
        Assert.True(Key().activeSelf);
    }

    [Fact]
    public void TheSchoolTutorialRunsItsFourChaptersAndIsSaved()
    {
        Build.Fresh("SchoolLevel");
        var tutorial = Tutorial(true, 4);
        // The school tutorial starts at 0 with no chapter shown, ends at (4, 3), saves 2 rather
        // than 1 and leaves the key hidden.
        Assert.Equal(0, StaticVariables.tutor);
        Assert.DoesNotContain(tutorial.chapters, c => c.activeSelf);
        Next();
        tutorial.weapon_store();
        Build.Frames();
        tutorial.ball_selection();
        Build.Frames();
        tutorial.upgrade_selection();
        Build.Frames();
        Assert.Equal((4, 3), (StaticVariables.tutor, Shown(tutorial)));
        Assert.Equal(2, PlayerPrefs.GetInt("TutorialProgress", 0));
        Assert.False(Key().activeSelf);
    }
}
