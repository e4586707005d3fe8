// The host's part: scene 1, the desk, as the scripts expect it, with a small deck made up for the
// example. Sprites and clips are blank placeholders with names.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Unit.UnitType;

public partial class Host
{
    /// <summary>
    /// Collects the six numbers passed into one array, so each card's effect reads as a row in
    /// PeopleTypes order.
    /// </summary>
    static int[] E(params int[] effect) => effect;
    /// <summary>
    /// All zeros, one per class; every card with no effect on a side refers to this same array
    /// instance.
    /// </summary>
    static readonly int[] Z = new int[People.CLASS_AMOUNT];

    // Effects in PeopleTypes order: Student, Poor, Bourgeoisie, Military, Clergy, WorkingClass.
    static readonly (Unit.UnitType type, string title, string subtitle, int[] pass, int[] censor)[] cards = {
        (Newspaper, "Welcome, censor", "Stamp what may be read, bin the rest", E(5, 5, 5, 5, 5, 5), E(-5, -5, -5, -5, -5, -5)),
        (Letter, "From the minister", "Do not let this letter pass", Z, Z),
        (Book, "Your first orders", "Orders follow, whatever you do", Z, Z),
        (Newspaper, "Mission: the students", "Students and the poor count double", E(15, 15, 0, 0, 0, 0), Z),
        (Album, "Mission: the barracks", "Soldiers and priests count double", E(0, 0, 0, 15, 15, 0), Z),
        (Letter, "Happy birthday, minister", "Binning it would be rude", Z, Z),
        (Letter, "The minister's cat turns three", "A card for the cat", Z, Z),
        (Newspaper, "The regime is loved", "Three quarters stand with you", Z, Z),
        (Newspaper, "Murmurs in the streets", "Only a quarter stand with you", Z, Z),
        (Newspaper, "Long live the regime", "You won: stamp for the credits", Z, Z),
        (Letter, "You are fired", "Stamp for the credits", Z, Z),
        (Newspaper, "Revolution", "The people took the palace", Z, Z),
        (Book, "The constitution", "It cannot be binned", E(0, -10, 10, 10, 10, -10), Z),
        (Album, "Protest songs", "Passing them prints the poems", E(15, 10, -10, -15, 0, 10), E(-15, -10, 10, 10, 0, -15)),
        (Book, "Forbidden poems", "Binning them silences the songs", E(15, 0, 5, -10, -10, 0), E(-20, 0, 0, 10, 5, 0)),
        (Album, "Military march", "The army sings along", E(-5, 0, 5, 15, 0, 0), E(0, 0, 0, -15, 0, 0)),
        (Newspaper, "General strike", "The factories stop", E(5, 10, -15, -10, 0, 20), E(-10, -30, 0, 0, 0, -30)),
        (Newspaper, "Football final tonight", "Everybody watches", E(10, 10, 0, 0, 0, 10), E(-10, -10, 0, 0, 0, -15)),
        (Book, "A bishop's sermon", "On obedience", E(-10, 0, 10, 0, 15, 0), E(10, 0, -5, 0, -20, 0)),
    };

    /// <summary>
    /// Builds scene 1 when the host's Build gets index 1: the controller with its four scripts, the
    /// camera and path points, the stamp, the buttons and sliders, the card templates and the first
    /// card. Deck must run before the first card is made, because that card's type and id are read
    /// from the filled UnitList. Nothing here runs a script itself. Awake comes when the engine
    /// wakes the new scene, and Start comes on the following frame.
    /// </summary>
    void Desk(){
        // The tests reach the controller's scripts through this tag; FindGameObjectWithTag gives
        // the first active object that carries it.
        var controller = new GameObject("GameController"){ tag = "GameController" };
        var gm = controller.AddComponent<GameManager>();
        gm.minDecisionTurns = 6;
        gm.maxDecisionTurns = 9;
        var list = controller.AddComponent<UnitList>();
        var spawner = controller.AddComponent<UnitSpawner>();
        var people = controller.AddComponent<People>();
        Deck(list, people);
        // These are card ids, that is, positions in cards: the birthday and cat letters, the
        // constitution, the protest songs, the football final and the sermon.
        spawner.startingUnits = new[]{ 5, 6, 12, 13, 17, 18 };

        // At the origin, so screen point 640, 360 is world 0, 0, the end point below, where the
        // waiting card lies; 100 pixels make one world unit.
        new GameObject("camera"){ tag = "MainCamera" }.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        spawner.spawnPoint = Point("spawn", -9, 0);
        spawner.endPoint = Point("end", 0, 0);
        spawner.leavePoint = Point("leave", 9, -6);
        var stamp = new GameObject("stamp"){ tag = "Player" };
        var stampBehaviour = stamp.AddComponent<StampBehaviour>();
        // At screen point 1090, 110 by the camera's mapping; the stamp's own position is copied
        // from it next, so it starts at rest on its base.
        stampBehaviour.baseTransform = Point("stamp base", 4.5f, -2.5f);
        stamp.transform.position = stampBehaviour.baseTransform.position;
        stamp.AddComponent<SpriteRenderer>().sortingLayerName = "Layer 5";
        stamp.AddComponent<AudioSource>().clip = Clip("stamp");
        stampBehaviour.collider = stamp.AddComponent<Collider2D>();
        stampBehaviour.yOffset = 0.3f;
        stampBehaviour.maxDistance = 1.5f;
        stampBehaviour.speed = 20;
        // A second sprite on the stamp's sorting layer, told apart from the stamp by its Respawn
        // tag.
        new GameObject("shadow"){ tag = "Respawn" }.AddComponent<SpriteRenderer>().sortingLayerName = "Layer 5";

        // Each Button adds a Text named button that shows the label, and registers the action
        // under that label, so the command click tutorial calls gm.tutorial.
        Button("tutorial", gm.tutorial);
        Button("credits", gm.Credits);
        // Makes one object per class, named after its enum value so the screen prints lines such
        // as Student: 50; peopleType holds the class's index in PeopleTypes.
        foreach(People.PeopleTypes t in Enum.GetValues(typeof(People.PeopleTypes))){
            var o = new GameObject(t.ToString());
            var slider = o.AddComponent<SliderController>();
            slider.peopleType = (int)t;
            slider.slider = o.AddComponent<Slider>();
        }
        // Named Support, which gives the screen its Support line.
        var support = new GameObject("Support");
        support.AddComponent<GeneralSliderController>().slider = support.AddComponent<Slider>();

        // Inactive, so the templates under it run no Awake, Start or Update and are skipped by
        // FindGameObjectWithTag. A copy made by Instantiate takes the card's own active flag and a
        // new parent, so the copy is active.
        var prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        // One template per card type, each a child of the inactive prefabs object.
        spawner.newspaperPrefabs = new[]{ Card(Newspaper, prefabs.transform) };
        spawner.albumPrefabs = new[]{ Card(Album, prefabs.transform) };
        spawner.bookPrefabs = new[]{ Card(Book, prefabs.transform) };
        spawner.letterPrefabs = new[]{ Card(Letter, prefabs.transform) };
        // The first card is made directly, with no parent and so active, then placed at the end
        // point; startingCard is 0, so its type is Newspaper.
        var start = Card(list.type[list.startingCard], null);
        start.transform.position = spawner.endPoint.position;
        // Id ties this object to its row in the UnitList arrays.
        start.GetComponent<Unit>().Id = list.startingCard;
    }

    /// <summary>
    /// Fills the UnitList and People settings from cards. Every UnitList array is indexed by card
    /// id, the position in cards, so all of them keep its length and order.
    /// </summary>
    static void Deck(UnitList list, People people){
        list.titles = cards.Select(c => c.title).ToArray();
        list.subtitles = cards.Select(c => c.subtitle).ToArray();
        list.type = cards.Select(c => c.type).ToArray();
        list.effects = cards.Select(c => new UnitList.ArrayContainer{ passEffect = c.pass, censorEffect = c.censor }).ToArray();
        // True only for id 12, the constitution.
        list.incancellable = cards.Select((c, id) => id == 12).ToArray();
        // Passing 13, the protest songs, adds 14, the forbidden poems; every other id gets -1.
        list.addOnPass = cards.Select((c, id) => id == 13 ? 14 : -1).ToArray();
        // Censoring 14 removes 13; every other id gets -1.
        list.removeOnCensor = cards.Select((c, id) => id == 14 ? 13 : -1).ToArray();
        // One array of -1 serves as both addOnCensor and removeOnPass.
        list.addOnCensor = list.removeOnPass = Enumerable.Repeat(-1, cards.Length).ToArray();
        (list.startingCard, list.secondCard, list.tutorial2, list.thirdCard) = (0, 1, 1, 2);
        (list.birthday, list.catBirthday, list.Q3, list.Q1, list.win, list.fired, list.gameOver) = (5, 6, 7, 8, 9, 10, 11);
        // Cards 3 and 4 are the missions. Each flag array follows PeopleTypes order, so 3 marks
        // Student and Poor and 4 marks Military and Clergy.
        list.missions = new[]{
            new UnitList.Mission{ Id = 3, isMission = new[]{ true, true, false, false, false, false } },
            new UnitList.Mission{ Id = 4, isMission = new[]{ false, false, false, true, true, false } },
        };
        (people.startingSupport, people.winSupport, people.Q3, people.Q1) = (50, 100, 75, 25);
        (people.supportThreshold, people.supportReward) = (60, 3);
        (people.tensionThreshold, people.tensionTurns, people.tensionCost) = (30, 3, 5);
        // All false: no class is marked at the start.
        people.isMission = new bool[People.CLASS_AMOUNT];
        // One container per class: Military's onSupport lists card 15, the march, and
        // WorkingClass's onTension lists 16, the strike; every other list is empty.
        people.events = Enumerable.Range(0, People.CLASS_AMOUNT).Select(i => new People.EventContainer{
            onSupport = i == (int)People.PeopleTypes.Military ? new[]{ 15 } : new int[0],
            onTension = i == (int)People.PeopleTypes.WorkingClass ? new[]{ 16 } : new int[0],
        }).ToArray();
    }

    /// <summary>
    /// A bare marker at z 0, used only for its transform.
    /// </summary>
    static Transform Point(string name, float x, float y){
        var t = new GameObject(name).transform;
        t.position = new Vector3(x, y, 0);
        return t;
    }

    static GameObject Child(string name, GameObject parent){
        var o = new GameObject(name);
        o.transform.parent = parent.transform;
        return o;
    }

    /// <summary>A card: tilted and small on the desk, with its background and two Text lines.</summary>
    static GameObject Card(Unit.UnitType type, Transform parent){
        var card = new GameObject(type.ToString()){ tag = "Unit" };
        card.transform.parent = parent;
        // Close to a unit quaternion, about 11.5 degrees around z; this is the tilt that hovering
        // replaces with identity.
        card.transform.rotation = new Quaternion(0, 0, 0.1f, 0.995f);
        // Sixty per cent size on the desk; hovering sets the scale to 1, 1, 1.
        card.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        var unit = card.AddComponent<Unit>();
        unit.paperFlowingIn = Clip("paper");
        unit.crumple = Clip("crumple");
        card.AddComponent<MouseOverUnit>().openClip = Clip("open");
        card.AddComponent<UnitDragBehaviour>().trashcan = Clip("bin");
        // A sound source with no clip set.
        card.AddComponent<AudioSource>();
        var background = Child("background", card);
        // The background starts on the sprite named blank; the tests expect the stamped sprite
        // after a stamp.
        background.AddComponent<SpriteRenderer>().sprite = new Sprite{ name = "blank" };
        background.AddComponent<BackgroundController>().stampedSprite = new Sprite{ name = "stamped" };
        // Both Text lines are children named title and subtitle, which is how the screen prints
        // them.
        unit.titleComponent = Child("title", card).AddComponent<Text>();
        unit.subtitleComponent = Child("subtitle", card).AddComponent<Text>();
        return card;
    }
}
