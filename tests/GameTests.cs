/*
 * Plays the game end to end through the host's text commands and checks both the printed screen
 * and the scripts found by tag. Each test gets a new instance: a new Host loads the menu, the
 * constructor resets two private static flags of Unit by reflection, then it clicks play and keeps
 * the desk's first screen. Every command runs 100 frames of 0.02 seconds. Stamp and Bin press at
 * fixed screen points that the camera maps to world points, and Bring plays the tutorial through
 * to a chosen card. Engine state is static, so objects kept across loads carry over between tests.
 */
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The game played through the example's scenes, as a player plays it. The engine
/// stand-in is one per process, so every test stays in this one class, run one at a time.</summary>
public class GameTests
{
    /// <summary>
    /// Made per test; its constructor also sets Application.isPlaying back to true after a test
    /// that pressed exit.
    /// </summary>
    readonly Host host = new Host();
    readonly string desk;

    public GameTests(){
        // A new run of the program: the threshold cards are not spent yet.
        foreach(var spent in new[]{ "Q3Done", "Q1Done" })
            typeof(Unit).GetField(spent, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        desk = host.Do("click play");
    }

    /// <summary>
    /// The first active card; the templates sit under an inactive parent and are never found.
    /// </summary>
    static Unit Card() => GameObject.FindGameObjectWithTag("Unit").GetComponent<Unit>();
    static T Game<T>() => GameObject.FindGameObjectWithTag("GameController").GetComponent<T>();
    /// <summary>
    /// Counts how many times id occurs in the spawner's ArrayList.
    /// </summary>
    static int Count(System.Collections.ArrayList pool, int id) => pool.Cast<int>().Count(i => i == id);
    /// <summary>
    /// Screen 640, 360 is world 0, 0, where the waiting card lies.
    /// </summary>
    string Stamp() => host.Do("stamp 640 360");
    /// <summary>
    /// Screen 1000, 600 is world 3.6, 2.4.
    /// </summary>
    string Bin() => host.Do("drag 1000 600");

    /// <summary>Plays the tutorial, bins its mission and has card id follow: every class at 55,
    /// support at 50.</summary>
    Unit Bring(int id){
        // Passing the welcome card puts every class at 50 + 5 = 55. The minister's letter, the
        // orders and the mission after them have zero effects on the side taken.
        Stamp();
        Bin();
        Stamp();
        // Set before the mission is binned, so the card that replaces it is id.
        Game<UnitSpawner>().forceNext(id);
        Bin();
        return Card();
    }

    [Fact]
    public void PlayFromTheMenuShowsTheStartingCardAndTheSliders(){
        Assert.Contains("-- scene 1\n", desk);
        Assert.Contains("title: WELCOME, CENSOR\nsubtitle: Stamp what may be read, bin the rest\n", desk);
        Assert.Contains("Student: 50\n", desk);
        Assert.Contains("Support: 50\n", desk);
    }

    [Fact]
    public void MusicOutlivesASceneLoad(){
        // Scene 1 was loaded after the menu made music, and the loader removes every root object
        // not marked kept, so true here means it was kept.
        Assert.True(host.music);
    }

    [Fact]
    public void MenuAndCreditsButtonsMoveBetweenScenesAndExit(){
        Assert.StartsWith("-- scene 2\n", host.Do("click credits"));
        Assert.StartsWith("-- scene 0\n", host.Do("click menu"));
        Assert.StartsWith("-- scene 2\n", host.Do("click credits"));
        Assert.StartsWith("-- scene 0\n", host.Do("click menu"));
        host.Do("click exit");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void StampingPassesTheCardStampsItAndBringsTheNextWithOneSound(){
        // The sprite lives on the background child, found depth first from the card.
        var background = Card().GetComponentInChildren<BackgroundController>().GetComponent<SpriteRenderer>();
        var screen = Stamp();
        Assert.Equal("stamped", background.sprite.name);
        // The welcome card's pass effect: Student 50 + 5.
        Assert.Contains("Student: 55\n", screen);
        Assert.Contains("title: FROM THE MINISTER\n", screen);
        // Exactly one paper sound within the command's two seconds of frames.
        Assert.Single(Regex.Matches(screen, "sound: paper"));
    }

    [Fact]
    public void AStampDroppedFarPassesNothingAndGoesBack(){
        var card = Card();
        var stamp = GameObject.FindGameObjectWithTag("Player").transform;
        var rest = stamp.position;
        // Screen 100, 100 is world -5.4, -2.6, well away from the card at the origin.
        Assert.Contains("Student: 50\n", host.Do("stamp 100 100"));
        Assert.Same(card, Card());
        Assert.Equal(rest, stamp.position);
    }

    [Fact]
    public void BinningCensorsTheCardAndADropOutsideTheBinDoesNot(){
        var card = Card();
        // Screen 640, 100 is world 0, -2.6; this drop must neither censor nor replace the card.
        Assert.Contains("Student: 50\n", host.Do("drag 640 100"));
        Assert.Same(card, Card());
        var screen = Bin();
        // The welcome card's censor effect: Student 50 - 5.
        Assert.Contains("Student: 45\n", screen);
        Assert.Contains("sound: crumple", screen);
        Assert.Equal(Game<UnitList>().secondCard, Card().Id);
    }

    [Fact]
    public void AnIncancellableCardStaysInTheBin(){
        var card = Bring(12);
        // Still 55 from Bring: binning the constitution applies no effect, and the same card
        // stays.
        Assert.Contains("Student: 55\n", Bin());
        Assert.Same(card, Card());
    }

    [Fact]
    public void PassingAddsItsCardAndCensoringRemovesOneOccurrence(){
        var pool = Game<UnitSpawner>().availablePool;
        Bring(13);
        // A second 13, so that one removal still leaves a count to check.
        pool.Add(13);
        Game<UnitSpawner>().forceNext(14);
        Stamp();
        // Passing 13 added exactly one 14.
        Assert.Equal(1, Count(pool, 14));
        Bin();
        // Censoring 14 removed one 13, not every copy.
        Assert.Equal(1, Count(pool, 13));
    }

    [Fact]
    public void HoverZoomsTheCardWithItsClipAndLeavingRevertsIt(){
        var card = Card().transform;
        var (scale, rotation) = (card.localScale, card.rotation);
        Assert.Contains("sound: open", host.Do("hover"));
        // Hovering shows the card full size and straight.
        Assert.Equal(new Vector3(1, 1, 1), card.localScale);
        Assert.Equal(Quaternion.identity, card.rotation);
        host.Do("unhover");
        // Unhovering brings back the 0.6 scale and the tilt.
        Assert.Equal(scale, card.localScale);
        Assert.Equal(rotation, card.rotation);
    }

    [Fact]
    public void TheTutorialLeadsThroughItsCardsToAMission(){
        var list = Game<UnitList>();
        Stamp();
        Assert.Equal(list.secondCard, Card().Id);
        Bin();
        Assert.Equal(list.thirdCard, Card().Id);
        Stamp();
        // Assert.Same: People must hold the mission's own array, not a copy.
        Assert.Same(list.missions.Single(m => m.Id == Card().Id).isMission, Game<People>().isMission);
    }

    [Fact]
    public void PassingTheTutorialLetterGetsTheCensorFiredAndTheNextStampOpensTheCredits(){
        var list = Game<UnitList>();
        // The cat card has no effects; after it, the tutorial button makes tutorial2, the
        // minister's letter, come next.
        Bring(list.catBirthday);
        host.Do("click tutorial");
        Stamp();
        Assert.Equal(list.tutorial2, Card().Id);
        // Passing the letter that says not to pass logs the firing and brings the fired card.
        Assert.Contains("log: U fired", Stamp());
        Assert.Equal(list.fired, Card().Id);
        // Stamping the fired card loads scene 2, the credits.
        Assert.Contains("-- scene 2\n", Stamp());
    }

    [Fact]
    public void BinningABirthdayCardGetsTheCensorFiredAndTheNextBinOpensTheCredits(){
        var list = Game<UnitList>();
        Bring(list.birthday);
        // Support now exceeds Q3 by one, so a threshold card is due on the same turn as the
        // firing; the fired card must still come first.
        Game<People>().Q3 = Game<People>().support - 1; // a threshold card due on the same turn
        Bin();
        Assert.Equal(list.fired, Card().Id);
        Assert.Contains("-- scene 2\n", Bin());
    }

    [Fact]
    public void AMissionComesAfterTheDecisionTurns(){
        var list = Game<UnitList>();
        Bring(list.catBirthday);
        var cards = 0;
        // Stops after 10 stamps, so a mission that never comes fails the assertion instead of
        // looping forever; the forced cat card changes nothing.
        for(; !list.missions.Any(m => m.Id == Card().Id) && cards < 10; cards++){
            Game<UnitSpawner>().forceNext(list.catBirthday);
            Stamp();
        }
        // Between 2 and maxDecisionTurns, 9, cards before the mission.
        Assert.InRange(cards, 2, Game<GameManager>().maxDecisionTurns);
        Assert.Same(list.missions.Single(m => m.Id == Card().Id).isMission, Game<People>().isMission);
    }

    [Fact]
    public void Q3Q1AndTheWinCardComeAtTheirThresholds(){
        var list = Game<UnitList>();
        var people = Game<People>();
        Bring(17); // the football lifts three classes over the threshold: each stamp adds 9 to 15
        // Q3 at the current support, so any rise crosses it.
        people.Q3 = people.support;
        Stamp();
        Assert.Equal(list.Q3, Card().Id);
        // Q1 is 20 above support, so support is still under it after the next stamp adds at most
        // 15.
        people.Q1 = people.support + 20;
        Stamp();
        Assert.Equal(list.Q1, Card().Id);
        // One above support: the next rise of 9 or more reaches it.
        people.winSupport = people.support + 1;
        Stamp();
        Assert.Equal(list.win, Card().Id);
    }

    [Fact]
    public void AffectSocietyRewardsSupportChargesTensionAndCountsDownToRevolution(){
        var people = Game<People>(); // every class at 50, support 50: reward 3, cost 5, three turns
        people.isMission = new[]{ true, false, false, false, false, false };
        people.AffectSociety(new[]{ 10, 10, 0, 0, 0, 0 });
        Assert.Equal(59, people.support);
        people.AffectSociety(new[]{ -10, -10, -25, 0, 0, 0 });
        Assert.Equal(54, people.support);
        people.AffectSociety(new[]{ 0, 0, 10, 0, 0, 0 }); // calm: the countdown starts over
        people.AffectSociety(new[]{ 0, 0, -10, 0, 0, 0 });
        people.AffectSociety(new int[6]);
        Assert.False(GameManager.gameOver);
        people.AffectSociety(new int[6]);
        Assert.True(GameManager.gameOver);
        // Six turns of -100 for every class: support stops at 0, not below.
        for(int i = 0; i < 6; i++) people.AffectSociety(Enumerable.Repeat(-100, 6).ToArray());
        Assert.Equal(0, people.support);
        // Six turns of +100 stop it at winSupport, 100.
        for(int i = 0; i < 6; i++) people.AffectSociety(Enumerable.Repeat(100, 6).ToArray());
        Assert.Equal(people.winSupport, people.support);
    }

    [Fact]
    public void AClassEventCardsJoinThePoolOnceWhileItsStateLasts(){
        var people = Game<People>();
        var pool = Game<UnitSpawner>().availablePool;
        // Military 50 + 10 = 60 reaches supportThreshold 60; the neutral turn after it checks that
        // card 15 is not added a second time.
        people.AffectSociety(new[]{ 0, 0, 0, 10, 0, 0 });
        people.AffectSociety(new int[6]);
        Assert.Equal(1, Count(pool, 15));
        // Back to 50, so card 15 leaves the pool.
        people.AffectSociety(new[]{ 0, 0, 0, -10, 0, 0 });
        Assert.Equal(0, Count(pool, 15));
        // WorkingClass 50 - 25 = 25, under tensionThreshold 30, so card 16 joins once after the
        // neutral turn.
        people.AffectSociety(new[]{ 0, 0, 0, 0, 0, -25 });
        people.AffectSociety(new int[6]);
        Assert.Equal(1, Count(pool, 16));
        // Back to 50, so card 16 leaves.
        people.AffectSociety(new[]{ 0, 0, 0, 0, 0, 25 });
        Assert.Equal(0, Count(pool, 16));
    }

    [Fact]
    public void AForcedCardComesOnceThenThePoolDraws(){
        var spawner = Game<UnitSpawner>();
        // The forced id arrives.
        Assert.Equal(6, Bring(6).Id);
        // With only 17 left in the pool, the draw after this stamp can give nothing else.
        spawner.availablePool.Clear();
        spawner.addUnit(17);
        Stamp();
        Assert.Equal(17, Card().Id);
    }
}
