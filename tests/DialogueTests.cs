/*
 * Exercises the dialogue scripts through the SceneTest host. Each test builds its objects inside
 * Host.Load and advances time with Host.Frame or Host.Run. It then checks the shown text, the
 * clickable buttons, animator bools and saved PlayerPrefs. The Dialogue helper wires a
 * conversation script to its own OK button and gives it a WriteMyText typewriter on its textobj
 * object. The cutscene, briefing and boss-talk tests all share that setup.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests : SceneTest
{
    [Fact]
    public void TypewriterShowsALetterAtATimeThenTheOkButton()
    {
        WriteMyText writer = null;
        // Host.Load runs the builder, so writer is only set once this call returns. A new Button's
        // object becomes the typewriter's OkBtn.
        Host.Load(() => (writer = Make<WriteMyText>()).OkBtn = Make<Button>().gameObject);
        Text text = Add<Text>(writer);
        // Hidden first, so the Click checks below show when the typewriter brings the button back.
        writer.OkBtn.SetActive(false);
        // At 0.125 s per letter, "H" shows at once and each step adds one letter. "Hi!" is
        // complete after two steps (0.25 s).
        writer.StartCoroutine(writer.writetheText(text, "Hi!", 0.125f));
        Assert.Equal("H", text.text);
        Host.Run(0.125f);
        Assert.Equal("Hi", text.text);
        Host.Run(0.125f);
        Assert.Equal("Hi!", text.text);
        // The full text alone does not free the button. One more 0.125 s step is expected before
        // the click lands, 0.375 s in all.
        Assert.False(Host.Click(writer.OkBtn.GetComponent<Button>()));
        Host.Run(0.125f);
        Assert.True(Host.Click(writer.OkBtn.GetComponent<Button>()));
    }

    [Fact]
    public void ConversationShowsEachLineThenTheCharacterBegs()
    {
        AllConversations talk = null;
        Host.Load(() =>
        {
            talk = Make<AllConversations>();
            talk.Convo = Add<Text>(talk);
            talk.Conversation = new[] { "Please", "Spare me" };
            talk.Character = Make<Animator>().gameObject;
        });
        // Counted is attached before the first frame, so it counts only firings caused by the two
        // next calls.
        System.Func<int> finished = Counted(talk.Finish_Convo);
        // The first frame shows Conversation[0] without any next call.
        Host.Frame();
        Assert.Equal("Please", talk.Convo.text);
        talk.next();
        Assert.Equal("Spare me", talk.Convo.text);
        Assert.Equal(0, finished());
        // Calling next past the last of the two lines is expected to set Begging and fire
        // Finish_Convo exactly once.
        talk.next();
        Assert.True(Animates(talk.Character.transform, "Begging"));
        Assert.Equal(1, finished());
    }

    // A NextConvo or briefconvo on an OK button, typing through its text object.
    static T Dialogue<T>(params string[] lines) where T : Component
    {
        T dialogue = null;
        Host.Load(() =>
        {
            // Filled gives textobj, like every GameObject field, a new inactive object, so the
            // typewriter can be added to it.
            dialogue = Filled<T>();
            Add<Button>(dialogue);
            // The typewriter's OK button is the dialogue object itself, which also carries the
            // Button that tests click.
            Field(dialogue, "textobj").AddComponent<WriteMyText>().OkBtn = dialogue.gameObject;
            // Set by reflection because T varies, so every T used must have a public Convo field
            // holding string[].
            typeof(T).GetField("Convo").SetValue(dialogue, lines);
        });
        // One frame lets the scripts' first-frame setup run before the caller clicks.
        Host.Frame();
        return dialogue;
    }

    [Theory]
    [InlineData(1, 4, "cutscenecamera3", "maincharacter")]
    [InlineData(2, 3, "Level2CutSceneCam1", "Level2MainChar")]
    [InlineData(3, 3, "Informant", "SuccesfulIm")]
    [InlineData(4, 2, "Lvl6Boss", "Dancing")]
    [InlineData(5, 2, "Lvl8Gangster", "PlantBox")]
    public void CutsceneTypesEachLineThenSwapsInThePlayObjects(int scene, int lines, string cutscene, string play)
    {
        // Every row gets four lines, and lines says how many the scene types before the next click
        // ends it. For example, scene 4 types two and the third click finishes.
        NextConvo convo = Dialogue<NextConvo>("one", "two", "three", "four");
        GameObject cut = Field(convo, cutscene);
        cut.SetActive(true);
        convo.sceneNo = scene;
        // With Level 3 and two levels complete, only scene 3 is expected to raise LevelsComplete,
        // to 3. The other scenes leave it at 2.
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("LevelsComplete", 2);
        Button ok = convo.GetComponent<Button>();
        ok.onClick.AddListener(() => convo.OkPressted(scene));
        for (int i = 0; i < lines; i++)
        {
            Assert.True(Host.Click(ok));
            // A whole second lets the typewriter finish each line before it is compared with
            // Convo[i].
            Host.Run(1);
            Assert.Equal(convo.Convo[i], convo.textobj.GetComponent<Text>().text);
        }
        Assert.True(Host.Click(ok));
        Assert.False(convo.gameObject.activeSelf || cut.activeSelf);
        Assert.True(Field(convo, play).activeSelf);
        Assert.Equal(scene == 3 ? 3 : 2, PlayerPrefs.GetInt("LevelsComplete"));
    }

    [Theory]
    [InlineData(1, "Informant")]
    [InlineData(2, "Lvl4Gangster")]
    [InlineData(3, "Lvl5Police")]
    [InlineData(4, "Lvl6Boss")]
    [InlineData(5, "Lvl8ConvoGangster")]
    [InlineData(6, "Lvl8FolGangster")]
    [InlineData(7, "LvlShootEnemy1")]
    [InlineData(8, "Lvl3AgainstEnem")]
    public void BriefingTypesTheBriefThenStartsItsMission(int brief, string mission)
    {
        briefconvo convo = Dialogue<briefconvo>("Find him.");
        convo.BriefNo = brief;
        convo.Briefbar.SetActive(true);
        // The first OkPress types the brief. The second, after the text is complete, closes the
        // bar and starts the mission chosen by BriefNo.
        convo.OkPress(brief);
        Host.Run(1);
        Assert.Equal("Find him.", convo.textobj.GetComponent<Text>().text);
        convo.OkPress(brief);
        Assert.False(convo.Briefbar.activeSelf);
        Assert.True(convo.minimap.activeSelf && Field(convo, mission).activeSelf);
        // Every briefing is expected to point the minimap at Lvl3MainChar.
        Assert.Same(convo.Lvl3MainChar, convo.Mmap.GetComponent<bl_MiniMap>().m_Target);
    }

    [Fact]
    public void BossTalkStartsCutsceneFiveAndFacesTheBossAfter()
    {
        Lvl8gangstertalk talk = null;
        // No lines are given here, because Lvl8gangstertalk is expected to supply Conversation5
        // and set sceneNo to 5.
        NextConvo convo = Dialogue<NextConvo>();
        Host.Load(() =>
        {
            talk = Filled<Lvl8gangstertalk>();
            Add<BoxCollider>(talk);
            Add<MeshRenderer>(talk);
            talk.MainChar = Tagged("MainChar").gameObject;
            talk.OkButton = convo.gameObject;
            talk.Conversation5 = new[] { "Money." };
        });
        Meet(talk, talk.MainChar.transform);
        Host.Run(1);
        Assert.Equal(5, convo.sceneNo);
        Assert.Equal("Money.", convo.textobj.GetComponent<Text>().text);
        Assert.True(talk.CutSceneText.activeSelf && Animates(talk.Boss.transform, "BossTalk"));
        Assert.False(Box(talk).enabled || talk.LeftAnalog.enabled);
        // Moving the boss to +x for one frame checks that MainChar keeps turning to face the boss
        // after the talk starts.
        talk.Boss.transform.position = new Vector3(10, 0, 0);
        Host.Frame();
        Assert.True(Along(talk.MainChar.transform.forward, new Vector3(1, 0, 0)));
    }
}
