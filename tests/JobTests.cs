/*
 * Checks each job of the example end to end. Every test starts from a freshly started scene with
 * Load already clicked and drives it only through typed commands: pointer moves, button presses,
 * clicks on named objects, keys, scrolls, slider moves, typing and frames. It then reads the
 * resulting state back from scene objects, materials, sprites, singletons and the Screen. Pick and
 * Draw wrap the command runs for selecting a bone and placing an annotation, and several tests
 * build on the selection Pick leaves.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/jobs.md, through the example's commands.
public class JobTests : ExampleTest
{
    /// <summary>
    /// Eight of the fourteen bones that Start counts, used where a test checks each bone's material
    /// or presence.
    /// </summary>
    static readonly string[] Bones = { "Skull", "Mandible", "Sternum", "Rib_1", "Rib_8", "Pelvis", "Femur_L", "Femur_R" };

    /// <summary>
    /// Clicks with the left button on the bone's screen point, then moves away to 5,5 so that the
    /// colour read afterwards is not the hover green.
    /// </summary>
    static void Pick(string bone) => Run(MouseAt("Models/" + bone), "press 0", "release 0", "mouse 5 5");

    [Fact]
    public void Start()
    {
        var app = Find("AppMgr");
        Assert.NotNull(app.GetComponent<ModelsMgr>());
        Assert.NotNull(app.GetComponent<AnnNum>());
        Assert.NotNull(app.GetComponent<WindowsToolMgr>());
        Assert.NotNull(app.GetComponent<MouseSplit>());
        // ResetSceneBut is not a component of AppMgr. Its Self instance is the FullScreen
        // component on Functions, so that one object answers to both names.
        Assert.Null(app.GetComponent<ResetSceneBut>());
        Assert.Same(Find("Functions").GetComponent<FullScreen>(), ResetSceneBut.Self);
        Assert.Equal(14, ModelsMgr.Self.GetBonesList().Count);
        // Every bone in the list must have a non-empty explanation, looked up by the object's
        // name.
        Assert.All(ModelsMgr.Self.GetBonesList(), b => Assert.False(string.IsNullOrEmpty(LoadDate.Self.GetModelsExplanation()[b.name])));
        Assert.Equal("左股骨", LoadDate.Self.GetModelsNameCn()["Femur_L"]);
        Assert.All(ButMgr.Self.GetAllBut(), b => Assert.True(b));
    }

    [Fact]
    public void Hover()
    {
        Run(MouseAt("Models/Rib_1"));
        Assert.Equal(Green, Mat("Models/Rib_1").color);
        Run("mouse 5 5");
        Assert.Equal(White, Mat("Models/Rib_1").color);
        // With Highlight off, moving onto Rib_1 leaves it white. Switching Highlight back on turns
        // it green at once, without the pointer moving.
        Run("click Highlight", MouseAt("Models/Rib_1"));
        Assert.Equal(White, Mat("Models/Rib_1").color);
        Run("click Highlight");
        Assert.Equal(Green, Mat("Models/Rib_1").color);
    }

    [Fact]
    public void Select()
    {
        Pick("Sternum");
        Assert.Equal(Yellow, Mat("Models/Sternum").color);
        Assert.Equal("胸骨", Find("Canvas/Title").GetComponent<Text>().text);
        Assert.Equal(LoadDate.Self.GetModelsExplanation()["Sternum"], Find("Canvas/Explanation").GetComponent<Text>().text);
        // Picking the selected bone a second time deselects it: it turns white again and no object
        // stays selected.
        Pick("Sternum");
        Assert.Equal(White, Mat("Models/Sternum").color);
        Assert.Null(AppMgr.Self.SelectModelMgrScript.GetSelectObj());
    }

    [Fact]
    public void MoveTheModel()
    {
        var models = Find("Models").transform;
        var navigator = OtherModelsMgr.Self.GetNavigation().transform;
        // A right-button drag 40 pixels to the right turns the model to 340 degrees about y, a
        // change of -20, and the navigator takes the same rotation.
        Run("mouse 100 100", "press 1", "mouse 140 100", "release 1");
        Assert.Equal(340, models.eulerAngles.y, 3);
        Assert.Equal(models.rotation, navigator.rotation);
        // One scroll step up takes the scale from 1 to 1.1, and key S brings it back to 1.
        Run("scroll 1");
        Assert.Equal(1.1f, models.localScale.x, 4);
        Run("key S");
        Assert.Equal(1f, models.localScale.x, 4);
        var grab = Camera.main.WorldToScreenPoint(models.position);
        // A middle-button drag that starts on Pelvis and ends at 1060,446 must shift the model's
        // screen x by 100 pixels, to within one pixel.
        Run(MouseAt("Models/Pelvis"), "press 2", "mouse 1060 446", "release 2");
        Assert.Equal(grab.x + 100, Camera.main.WorldToScreenPoint(models.position).x, 1);
        // Twelve steps of 0.1 down from 1 would give -0.2, so the scale must stop at its floor of
        // 0.1.
        for (int i = 0; i < 12; i++) Run("scroll -1");
        Assert.Equal(0.1f, models.localScale.x, 4);
        Run("slide Sensitivity 0");
        Assert.Equal((0.5f, 0.1f), (SetModelCtrl.Inst.rotValue, SetModelCtrl.Inst.scaleValue));
        Run("slide Sensitivity 2");
        Assert.Equal((10f, 2f), (SetModelCtrl.Inst.rotValue, SetModelCtrl.Inst.scaleValue));
    }

    [Fact]
    public void Navigator()
    {
        // the pointer is on BackRot's place when the Navigator is shown: its Start saves the colour first
        Run("mouse 1830 867", "click Navigation");
        Assert.Equal(Color.black, Mat("Navigator/BackRot").color);
        // Clicking BackRot turns both the model and the navigator to 180 degrees about y, and the
        // button stays cyan after the pointer leaves it.
        Run("press 0", "release 0", "mouse 5 5");
        Assert.Equal(new Color(0, 1, 1), Mat("Navigator/BackRot").color);
        Assert.Equal(180, Find("Models").transform.eulerAngles.y, 3);
        Assert.Equal(180, Find("Navigator").transform.eulerAngles.y, 3);
        // Navigation toggles the navigator off again. Gizmo toggles it as well and swaps its own
        // sprite between On and Off.
        Run("click Navigation");
        Assert.Null(Find("Navigator"));
        Run("click Gizmo");
        Assert.Equal("On", SpriteOf("Canvas/Gizmo"));
        Assert.NotNull(Find("Navigator"));
        Run("click Gizmo");
        Assert.Equal("Off", SpriteOf("Canvas/Gizmo"));
        Assert.Null(Find("Navigator"));
    }

    [Fact]
    public void FadeOthers()
    {
        Pick("Sternum");
        Run("click FadeOthers");
        Assert.Equal("FadeOthers.select", SpriteOf("Canvas/FadeOthers"));
        // The selected Sternum keeps queue 2000, while every other bone, Rib_1 here, moves to
        // queue 3000 with blend values 5 and 10 and depth writing off.
        Assert.Equal(2000, Mat("Models/Sternum").renderQueue);
        var rib = Mat("Models/Rib_1");
        Assert.Equal((3000, 5, 10, 0), (rib.renderQueue, rib.GetInt("_SrcBlend"), rib.GetInt("_DstBlend"), rib.GetInt("_ZWrite")));
        Run("click FadeOthers");
        // A second click restores Rib_1 to queue 2000 with blends 1 and 0 and depth writing on.
        // Skull keeps queue 3000 with blends 1 and 10, the queue it also has in
        // FadeSelectAndHideSelect.
        Assert.Equal((2000, 1, 0, 1), (rib.renderQueue, rib.GetInt("_SrcBlend"), rib.GetInt("_DstBlend"), rib.GetInt("_ZWrite")));
        Assert.Equal((3000, 1, 10), (Mat("Models/Skull").renderQueue, Mat("Models/Skull").GetInt("_SrcBlend"), Mat("Models/Skull").GetInt("_DstBlend")));
        Assert.Equal("FadeOthers.stand", SpriteOf("Canvas/FadeOthers"));
    }

    [Fact]
    public void HideOthers()
    {
        Pick("Sternum");
        Run("click HideOthers");
        // Only Sternum's collider is still found under Models, so the other bones are hidden. The
        // second click brings back all of Bones.
        Assert.Equal(new[] { "Sternum" }, Find("Models").GetComponentsInChildren<MeshCollider>().Select(c => c.name));
        Run("click HideOthers");
        Assert.All(Bones, b => Assert.NotNull(Find("Models/" + b)));
    }

    [Fact]
    public void FadeSelectAndHideSelect()
    {
        // With nothing selected, both buttons keep their stand sprites and change no queue: Skull
        // stays at 3000 and the rest at 2000.
        Run("click FadeSelect", "click HideSelect");
        Assert.Equal("FadeSelect.stand", SpriteOf("Canvas/FadeSelect"));
        Assert.Equal("HideSelect.stand", SpriteOf("Canvas/HideSelect"));
        Assert.All(Bones, b => Assert.Equal(b == "Skull" ? 3000 : 2000, Mat("Models/" + b).renderQueue));
        Pick("Sternum");
        Run("click FadeSelect");
        Assert.Equal((3000, "FadeSelect.select"), (Mat("Models/Sternum").renderQueue, SpriteOf("Canvas/FadeSelect")));
        // HideSelect hides the selected Sternum so that Find no longer gets it, and a second click
        // shows it again.
        Run("click HideSelect");
        Assert.Null(Find("Models/Sternum"));
        Run("click HideSelect");
        Assert.NotNull(Find("Models/Sternum"));
    }

    [Theory]
    [InlineData("RefreshSelect")]
    [InlineData("ResetScene")]
    public void RefreshSelectAndResetScene(string button)
    {
        var models = Find("Models");
        Pick("Sternum");
        // After a pick and key W, either button destroys the old Models object, so the held
        // reference tests false. It then loads a new one at scale 1, with white bones and an empty
        // title.
        Run("key W", "click " + button);
        Assert.False(models);
        Assert.Equal(Vector3.one, Find("Models").transform.localScale);
        Assert.Equal(White, Mat("Models/Sternum").color);
        Assert.Equal("", Find("Canvas/Title").GetComponent<Text>().text);
    }

    [Fact]
    public void Quit()
    {
        bool quit = false;
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run("click Quit");
        // The handler is removed before the assert so that it does not stay on the static event
        // for later tests.
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void Separate()
    {
        var models = Find("Models");
        Run("click AnnBut");
        // An annotation is drawn on Rib_1 first so that its line can be watched while the bones
        // are apart.
        Draw("Rib_1", 300, 200);
        Run("click SeparateBut");
        var animator = models.GetComponent<Animator>();
        // The click enables the Animator on Models and plays state 0.
        Assert.Equal((true, 0), (animator.enabled, animator.state));
        var rib = Find("Models/Rib_1").transform;
        var end = Find("LineEndPos").transform;
        var line = Find("Line(Clone)").GetComponent<LineRenderer>();
        rib.position += Vector3.up;
        // One frame after Rib_1 moves, the line's end is still at LineEndPos. After 20 more frames
        // a further move leaves the end elsewhere.
        Run("frame");
        Assert.True(line.GetPosition(1) == end.position);
        Run("frame 20");
        rib.position += Vector3.up;
        Run("frame");
        Assert.False(line.GetPosition(1) == end.position);
        // A second click destroys the separated Models object.
        Run("click SeparateBut");
        Assert.False(models);
    }

    [Fact]
    public void Screen()
    {
        // MinWin starts with the MixWindow sprite and unclicked. It toggles full screen on and
        // off, FullScreen turns it on, and Window returns to a 1920 by 1080 window.
        Assert.Equal(("MixWindow", false), (SpriteOf("Canvas/MinWin"), Find("Canvas/MinWin").GetComponent<ButStateEvent>().IsClickBut));
        Run("click MinWin");
        Assert.True(UnityEngine.Screen.fullScreen);
        Run("click MinWin");
        Assert.False(UnityEngine.Screen.fullScreen);
        Run("click FullScreen");
        Assert.True(UnityEngine.Screen.fullScreen);
        Run("click Window");
        Assert.Equal((1920, 1080, false), (UnityEngine.Screen.width, UnityEngine.Screen.height, UnityEngine.Screen.fullScreen));
    }

    [Fact]
    public void WindowDrag()
    {
        // Pressing on TitleBar at 500,500 and moving to 550,460 is a move of +50 in x and -40 in
        // screen y. The window ends at 50,40, so its y runs opposite to the pointer's screen y.
        Run("mouse 500 500", "down TitleBar", "mouse 540 470", "mouse 550 460");
        Assert.Equal(new Vector2Int(50, 40), UnityEngine.Screen.mainWindowPosition);
        // After release, a new drag moves the window 10 further in x, to 60,40. Once the pointer
        // exits TitleBar, later moves no longer drag it.
        Run("up TitleBar", "mouse 600 400", "down TitleBar", "mouse 610 400", "exit TitleBar", "mouse 700 400");
        Assert.Equal(new Vector2Int(60, 40), UnityEngine.Screen.mainWindowPosition);
    }

    [Fact]
    public void ButtonLooks()
    {
        // Enter and exit swap between the highlight and stand sprites. Once clicked, FadeOthers
        // keeps its select sprite through enter and exit, and closing the settings menu removes
        // the menu and puts Settings back to stand.
        Run("enter FadeOthers");
        Assert.Equal("FadeOthers.highlight", SpriteOf("Canvas/FadeOthers"));
        Run("exit FadeOthers");
        Assert.Equal("FadeOthers.stand", SpriteOf("Canvas/FadeOthers"));
        Run("click FadeOthers", "enter FadeOthers", "exit FadeOthers");
        Assert.Equal("FadeOthers.select", SpriteOf("Canvas/FadeOthers"));
        Run("click Settings");
        Assert.Equal("Settings.select", SpriteOf("Canvas/Settings"));
        Run("click Close");
        Assert.Null(Find("Canvas/Settings/Menu"));
        Assert.Equal("Settings.stand", SpriteOf("Canvas/Settings"));
    }

    [Fact]
    public void ToolPanel()
    {
        // Tool toggles its panel: the first click shows it and the second removes it.
        Run("click Tool");
        Assert.NotNull(Find("Canvas/ToolPanel/Panel"));
        Run("click Tool");
        Assert.Null(Find("Canvas/ToolPanel/Panel"));
    }

    // a press on the bone, then a press off the model at an offset in pixels
    static void Draw(string bone, float dx, float dy)
    {
        // p is the bone's screen point, the same place the first press uses, so the second press
        // lands dx and dy pixels away from it.
        var p = Camera.main.WorldToScreenPoint(Find("Models/" + bone).transform.position);
        Run(MouseAt("Models/" + bone), "press 0", "release 0", $"mouse {p.x + dx} {p.y + dy}", "press 0", "release 0");
    }

    [Fact]
    public void Annotate()
    {
        // Without AnnBut switched on, drawing makes no annotation.
        Draw("Rib_1", 300, 200);
        Assert.Empty(Annotation.Self.highestParentObjList);
        Run("click AnnBut");
        Assert.Equal("On", SpriteOf("Canvas/AnnBut"));
        Draw("Rib_1", 300, 200);
        // A positive x offset gives the right-hand field, while Annotations shows a negative
        // offset giving the left one. The field takes focus at once, so the typed text goes into
        // it.
        var field = Find("AnnInputFieldRight(Clone)").GetComponent<InputField>();
        Assert.True(field.isFocused);
        Run("type note", "return");
        Assert.Equal("note", field.text);
        var line = Find("Line(Clone)").GetComponent<LineRenderer>();
        Assert.True(field.transform.position == line.GetPosition(1));
        var start = field.transform.position;
        // Turning the model with a right-button drag moves the field, and LineEndPos and the
        // line's end move with it.
        Run("mouse 100 100", "press 1", "mouse 140 100", "release 1");
        Assert.NotEqual(start, field.transform.position);
        Assert.True(Find("LineEndPos").transform.position == field.transform.position);
        Assert.True(field.transform.position == line.GetPosition(1));
    }

    [Fact]
    public void Annotations()
    {
        var list = Annotation.Self.highestParentObjList;
        Run("click AnnBut");
        Draw("Rib_1", 300, 200);
        Draw("Sternum", -400, -300);
        Assert.NotNull(Find("AnnInputFieldLeft(Clone)"));
        // AnnEnableBut hides every annotation root, and a second click shows them all again.
        Run("click AnnEnableBut");
        Assert.All(list, a => Assert.False(a.activeSelf));
        Run("click AnnEnableBut");
        Assert.All(list, a => Assert.True(a.activeSelf));
        // Delete with the pointer on the right-hand field removes that annotation alone. AnnClear
        // then removes the rest, and no Empty(Clone) object remains.
        Run(MouseAt("AnnInputFieldRight(Clone)"), "key Delete");
        Assert.Single(list);
        Assert.Null(Find("AnnInputFieldRight(Clone)"));
        Run("click AnnClear");
        Assert.Empty(list);
        Assert.Null(Find("Empty(Clone)"));
    }

    [Fact]
    public void AnnotationCount()
    {
        Run("click AnnBut");
        Draw("Rib_1", 300, 200);
        Draw("Sternum", -400, -300);
        Draw("Pelvis", 400, -300);
        // The AnnNumBut slider sets how many AnnMove components are found under Models: one of the
        // three drawn at 1, and all three at 3.
        Run("slide AnnNumBut 1");
        Assert.Single(Find("Models").GetComponentsInChildren<AnnMove>());
        Run("slide AnnNumBut 3");
        Assert.Equal(3, Find("Models").GetComponentsInChildren<AnnMove>().Length);
        // After deleting one annotation at setting 2 and then moving to 1, exactly one AnnMove is
        // still found.
        Run("slide AnnNumBut 2", MouseAt("AnnInputFieldRight(Clone)"), "key Delete", "slide AnnNumBut 1");
        Assert.Single(Find("Models").GetComponentsInChildren<AnnMove>());
    }

    [Fact]
    public void Search()
    {
        // Typing Rib lists one button per rib, Rib_1 to Rib_7 in order. Deleting the three letters
        // removes the results list.
        Run("click SearchInput", "type Rib");
        Assert.Equal(Enumerable.Range(1, 7).Select(i => "Rib_" + i), Find("Canvas/Results").GetComponentsInChildren<Button>().Select(b => b.name));
        Run("key Backspace", "key Backspace", "key Backspace");
        Assert.Null(Find("Canvas/Results"));
        // Return on the exact name Skull colours Skull red and closes the list. Clicking a result
        // instead selects that bone and fades the others, as Rib_1's queue of 3000 shows.
        Run("click SearchInput", "type Skull", "return");
        Assert.Equal(Color.red, Mat("Models/Skull").color);
        Assert.Null(Find("Canvas/Results"));
        Run("click SearchInput", "type Rib", "click Canvas/Results/Rib_2");
        Assert.Same(Find("Models/Rib_2"), AppMgr.Self.SelectModelMgrScript.GetSelectObj());
        Assert.Equal((3000, 2000), (Mat("Models/Rib_1").renderQueue, Mat("Models/Rib_2").renderQueue));
        Assert.Null(Find("Canvas/Results"));
        // _L is not a prefix and Rib is not a suffix, so the search matches any part of a name.
        // Here it finds Femur_L alone.
        Run("click SearchInput", "type _L");
        Assert.Equal(new[] { "Femur_L" }, Find("Canvas/Results").GetComponentsInChildren<Button>().Select(b => b.name));
    }

    [Fact]
    public void Remarks()
    {
        Func<RemarksBut[]> remarks = () => Find("Canvas/Remarks").GetComponentsInChildren<RemarksBut>();
        Run("click NewRemark", "click NewRemark", "click NewRemark");
        // Each new remark sits at x -620, 35 below the one before: 284, 249, then 214.
        Assert.Equal(new[] { 284f, 249f, 214f }, remarks().Select(r => r.transform.localPosition.y));
        Assert.All(remarks(), r => Assert.Equal(-620, r.transform.localPosition.x));
        // Clicking a remark opens its menu with the input focused. Return stores the text on the
        // remark and closes the menu.
        Run("click Canvas/Remarks/Remark(Clone)");
        Assert.True(Find("Canvas/Remarks/Remark(Clone)/Menu/Input").GetComponent<InputField>().isFocused);
        Run("type first", "return");
        Assert.Null(Find("Canvas/Remarks/Remark(Clone)/Menu"));
        Assert.Equal("first", remarks().Last().GetComponentInChildren<Text>().text);
        Run("click Canvas/Remarks/Remark(Clone)", "click Canvas/Remarks/Remark(Clone)/Menu/Delete");
        // After one remark is deleted, the other two take the top places, 284 and 249.
        Assert.Equal(new[] { 284f, 249f }, remarks().Select(r => r.transform.localPosition.y).OrderDescending());
        Run("click ClearRemarks");
        Assert.Empty(remarks());
    }
}
