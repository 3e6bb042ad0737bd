// Does the host's (Unity's) part for the scripts: builds the scenes Start and MainScene and the
// prefabs in code, with the inspector's wiring, in place of the engine's .unity and .prefab assets.
// Art is a blank placeholder: box meshes, named blank sprites, plain colours.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The Remark prefab returned by Player.AddPrefab, kept so BuildMain can hand it to NewRemarks.
    /// </summary>
    static GameObject remarkPrefab;
    /// <summary>
    /// One unit-cube mesh shared by every bone, bone collider and navigator face.
    /// </summary>
    static Mesh box;

    public static void Start()
    {
        // Built before the scenes are registered, because Bone and Box read it when a scene
        // builder runs.
        box = BoxMesh();
        Player.AddScene("Start", BuildStart);
        Player.AddScene("MainScene", BuildMain);
        Player.AddPrefab("Empty", () => new GameObject("Empty"));
        Player.AddPrefab("AnnPoit", () => new GameObject("AnnPoit"));
        Player.AddPrefab("AnnCanvas", () => new GameObject("AnnCanvas"));
        Player.AddPrefab("Line", () => Make<LineRenderer>("Line", null).gameObject);
        Player.AddPrefab("AnnInputFieldRight", () => AnnInputField("AnnInputFieldRight"));
        Player.AddPrefab("AnnInputFieldLeft", () => AnnInputField("AnnInputFieldLeft"));
        remarkPrefab = Player.AddPrefab("Remark", BuildRemark);
        // 1920x1080, windowed, with the window at the top-left corner; show prints these in its
        // header.
        Screen.SetResolution(1920, 1080, false);
        Screen.mainWindowPosition = new Vector2Int(0, 0);
        // Only Start is built now; MainScene is built by its registered builder when it is loaded.
        Player.LoadScene("Start");
    }

    static void BuildStart()
    {
        // Tagged MainCamera so that Camera.main finds it.
        Make<Camera>("Main Camera", null).tag = "MainCamera";
        var load = Button("Load", null);
        // Clicking Load calls ClickLoadBut on a LoadMainScene added to the button itself.
        load.onClick.AddPersistentListener(load.gameObject.AddComponent<LoadMainScene>(), "ClickLoadBut");
    }

    static void BuildMain()
    {
        var camera = Make<Camera>("Main Camera", null);
        camera.tag = "MainCamera";
        // Placed at z = -10 with no rotation, so it looks along +z at the bones built near the
        // origin.
        camera.transform.position = new Vector3(0, 0, -10);

        // One Functions object carries most of the manager scripts; the references between them
        // are assigned at the end of this method.
        var functions = new GameObject("Functions");
        var fullScreen = functions.AddComponent<FullScreen>();
        var openTool = functions.AddComponent<OpenTool>();
        var highlightColor = functions.AddComponent<HighlightColorBut>();
        var annBut = functions.AddComponent<AnnBut>();
        functions.AddComponent<Annotation>();
        functions.AddComponent<MouseCtrl>();
        var newRemarks = functions.AddComponent<NewRemarks>();
        var appSetting = functions.AddComponent<AppSetting>();
        appSetting.ActiveButImage = Sprite.Create("On");
        appSetting.DisActiveButImage = Sprite.Create("Off");
        var butsMgr = functions.AddComponent<ButsMgr>();
        var otherModels = functions.AddComponent<OtherModelsMgr>();
        var butMgr = functions.AddComponent<ButMgr>();

        Make<AppMgr>("AppMgr", null);
        var rotationGizmo = Make<RotationGizmo>("ScriptMgr", null);
        rotationGizmo.gameObject.AddComponent<ScriptMgr>();

        var models = Make<Animator>("Models", null).gameObject;
        // The Models root has an Animator, turned off at start; show prints it as "animator off".
        models.GetComponent<Animator>().enabled = false;
        var modelCtrl = models.AddComponent<SetModelCtrl>();
        models.AddComponent<MoveTest>();
        // normal is white at 0.3 alpha. transparent copies it with render queue 3000, Unity's
        // transparent queue, and only the Skull uses it.
        var normal = new Material(Shader.Find("Standard")) { color = new Color(1, 1, 1, 0.3f) };
        var transparent = new Material(normal) { renderQueue = 3000 };
        Bone("Skull", models, new Vector3(0, 4.5f, 0), new Vector3(1.4f, 1.2f, 1.2f), transparent);
        Bone("Mandible", models, new Vector3(0, 3.4f, 0), new Vector3(1, 0.4f, 0.8f), normal);
        Bone("Sternum", models, new Vector3(0, 1.5f, 0), new Vector3(0.4f, 2.4f, 0.3f), normal);
        for (int i = 0; i < 8; i++)
        {
            // The first four ribs sit on the left at x -1.6 and the rest on the right at 1.6. y
            // steps down by 0.6 from 2.4, so Rib_1 and Rib_5 are at 2.4 and Rib_4 and Rib_8 at
            // 0.6.
            Bone("Rib_" + (i + 1), models, new Vector3(i < 4 ? -1.6f : 1.6f, 2.4f - i % 4 * 0.6f, 0), new Vector3(2, 0.3f, 0.3f), normal);
        }
        Bone("Pelvis", models, new Vector3(0, -1, 0), new Vector3(2.4f, 1, 1), normal);
        Bone("Femur_L", models, new Vector3(-0.8f, -3.5f, 0), new Vector3(0.4f, 3, 0.4f), normal);
        Bone("Femur_R", models, new Vector3(0.8f, -3.5f, 0), new Vector3(0.4f, 3, 0.4f), normal);

        // The Navigator is six coloured 0.6 cubes, each carrying the rotation script it is named
        // after. It is built inactive and handed to OpenTool, OtherModelsMgr, RotationGizmo and
        // SetModelCtrl.
        var navigator = new GameObject("Navigator");
        navigator.transform.position = new Vector3(7.5f, 3.5f, 0);
        Face<FrontRot>(navigator, new Vector3(0, 0, 0), new Color(0, 0, 1));
        Face<BackRot>(navigator, new Vector3(1.8f, 0, 0), new Color(0, 1, 1));
        Face<LeftRot>(navigator, new Vector3(-0.9f, 0, 0), new Color(1, 0, 0));
        Face<RightRot>(navigator, new Vector3(0.9f, 0, 0), new Color(1, 0, 1));
        Face<UpRot>(navigator, new Vector3(0, 0.9f, 0), new Color(0, 1, 0));
        Face<DownRot>(navigator, new Vector3(0, -0.9f, 0), new Color(1, 1, 0));
        navigator.SetActive(false);

        var canvas = new GameObject("Canvas").transform;
        var title = Make<Text>("Title", canvas);
        var explanation = Make<Text>("Explanation", canvas);
        // One button per ButIndex value below ButNum, each named after its enum member, so index i
        // and the name agree.
        var buts = new GameObject[(int)ButMgr.ButIndex.ButNum];
        for (int i = 0; i < buts.Length; i++)
        {
            buts[i] = Button(((ButMgr.ButIndex)i).ToString(), canvas).gameObject;
        }
        // These indices must all be below ButNum. They get select-style state sprites, and the
        // next three get click-style ones.
        foreach (var i in new[] { 0, 1, 2, 3, 5, 8, 12, 14 })
        {
            States(buts[i], ButTypeMgr.ButType.SelectBut);
        }
        foreach (var i in new[] { 4, 6, 7 })
        {
            States(buts[i], ButTypeMgr.ButType.ClickBut);
        }
        // AnnEnableBut starts active and passes its own object to Click_Ann_Enable_But.
        var annEnable = buts[(int)ButMgr.ButIndex.AnnEnableBut];
        annEnable.AddComponent<ButState>().isActive = true;
        annEnable.GetComponent<Button>().onClick.AddPersistentListener(annBut, "Click_Ann_Enable_But", annEnable);
        // AnnNumBut also gets a Slider with maxValue 10, so "slide AnnNumBut 3" can set it.
        var annNum = buts[(int)ButMgr.ButIndex.AnnNumBut].AddComponent<Slider>();
        annNum.maxValue = 10;
        // MinWin gets its two sprites. Like the FullScreen button, it calls into the FullScreen
        // component.
        var minWin = buts[(int)ButMgr.ButIndex.MinWin];
        var minWinBut = minWin.AddComponent<MinWinBut>();
        minWinBut.MixWindow = Sprite.Create("MixWindow");
        minWinBut.FullScreen = Sprite.Create("FullScreen");
        minWin.GetComponent<Button>().onClick.AddPersistentListener(fullScreen, "ClickSwitchWinBut");
        buts[(int)ButMgr.ButIndex.FullScreen].GetComponent<Button>().onClick.AddPersistentListener(fullScreen, "ClickFullScreenBut");

        // Further canvas buttons, each wired to one method of the Functions components.
        Button("Window", canvas).onClick.AddPersistentListener(fullScreen, "ClickWindowBut");
        Button("Highlight", canvas).onClick.AddPersistentListener(fullScreen, "ClickHighlightBut");
        Button("HighlightColor", canvas).onClick.AddPersistentListener(highlightColor, "PlayHighlightColor");
        var annButton = Button("AnnBut", canvas);
        annButton.gameObject.AddComponent<ButState>();
        annButton.onClick.AddPersistentListener(annBut, "ClickAnnBut", annButton.gameObject);
        Button("AnnClear", canvas).onClick.AddPersistentListener(annBut, "Click_Ann_Clear_But");
        var gizmo = Button("Gizmo", canvas);
        gizmo.gameObject.AddComponent<ButState>();
        gizmo.onClick.AddPersistentListener(openTool, "ClickGizomActiveBut", gizmo.gameObject);
        // ToolPanel's first child, Panel, starts hidden. The Tool button passes ToolPanel to
        // OpenToolEvent.
        var toolPanel = new GameObject("ToolPanel").transform;
        toolPanel.SetParent(canvas, false);
        new GameObject("Panel").transform.SetParent(toolPanel, false);
        toolPanel.GetChild(0).gameObject.SetActive(false);
        Button("Tool", canvas).onClick.AddPersistentListener(openTool, "OpenToolEvent", toolPanel);
        // Settings uses menu-style state sprites and has a hidden Menu child holding a Close
        // button with CloseMenu.
        var settings = Button("Settings", canvas);
        States(settings.gameObject, ButTypeMgr.ButType.SelectMenuBut);
        var menu = new GameObject("Menu");
        menu.transform.SetParent(settings.transform, false);
        Button("Close", menu.transform).gameObject.AddComponent<CloseMenu>();
        menu.SetActive(false);
        Button("NewRemark", canvas).onClick.AddPersistentListener(newRemarks, "ClickNewRemarks");
        Button("ClearRemarks", canvas).onClick.AddPersistentListener(newRemarks, "ClearRemarks");
        // Sensitivity goes up to 2 and starts at 1. Every change passes the slider to
        // ChangeMouseSensitivity.
        var sensitivity = Make<Slider>("Sensitivity", canvas);
        sensitivity.maxValue = 2;
        sensitivity.value = 1;
        sensitivity.onValueChanged.AddPersistentListener(openTool, "ChangeMouseSensitivity", sensitivity);
        Make<WindowDragObject>("TitleBar", canvas);
        var remarks = new GameObject("Remarks").transform;
        remarks.SetParent(canvas, false);

        var search = Make<SearchMgr>("Search", canvas);
        var searchInput = Make<InputField>("SearchInput", canvas);
        // The search input is clickable through its own Button, which calls ClickInputField on an
        // InputMgr; SearchBut calls EnableInput with true.
        searchInput.gameObject.AddComponent<Button>().onClick.AddPersistentListener(searchInput.gameObject.AddComponent<InputMgr>(), "ClickInputField");
        Button("SearchBut", canvas).onClick.AddPersistentListener(search, "EnableInput", true);
        var results = Make<SearchResultUI>("Results", canvas);
        // Item is the result template: a button under Results with a Text child that sends itself
        // to OnSelectItem. Results also serves as its own grid.
        var item = Button("Item", results.transform);
        item.onClick.AddPersistentListener(search, "OnSelectItem", item.gameObject);
        Make<Text>("Text", item.transform);
        results.m_Prefab = item.gameObject;
        results.m_Grid = results.gameObject;
        search.m_ResultUI = results;
        search.m_SearchInput = searchInput;

        // Cross-references are assigned last, once every object above exists.
        openTool.GizomGameObject = navigator;
        newRemarks.RemarksParent = remarks;
        newRemarks.RemarksPrefab = remarkPrefab;
        butsMgr.annBut = annButton.gameObject;
        otherModels.Navigation = navigator;
        otherModels.ModelParent = models;
        otherModels.titleText = title;
        otherModels.explanationText = explanation;
        butMgr.p_ButObjs = buts;
        rotationGizmo.rotationGizmo = navigator.transform;
        rotationGizmo.models = models.transform;
        modelCtrl.rotGizmo = navigator;
    }

    static GameObject BuildRemark()
    {
        // A Remark is a button with a Label text and a hidden Menu holding the Input field and a
        // Delete button, all wired to its RemarksBut.
        var remark = Button("Remark", null);
        var remarksBut = remark.gameObject.AddComponent<RemarksBut>();
        Make<Text>("Label", remark.transform);
        var menu = new GameObject("Menu");
        menu.transform.SetParent(remark.transform, false);
        var input = Make<InputField>("Input", menu.transform);
        // The return command invokes this onEndEdit, which reaches EndInputField.
        input.onEndEdit.AddPersistentListener(remarksBut, "EndInputField");
        Button("Delete", menu.transform).onClick.AddPersistentListener(remarksBut, "DelectRemarks");
        menu.SetActive(false);
        // The prefab's RemarksBut refers to its own root object.
        remarksBut.RemarksPrefab = remark.gameObject;
        remarksBut.MenuObj = menu;
        remarksBut.InputFieldObj = input;
        return remark.gameObject;
    }

    static GameObject AnnInputField(string name)
    {
        var field = Make<InputField>(name, null).gameObject;
        // Gives the field a thin 1.6 x 0.4 x 0.05 box collider and the InputField tag, so raycasts
        // in the 3D scene can hit it.
        field.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.4f, 0.05f);
        field.tag = "InputField";
        return field;
    }

    static T Make<T>(string name, Transform parent) where T : Component
    {
        var go = new GameObject(name);
        // worldPositionStays false keeps local coordinates; a null parent leaves the object at the
        // scene root.
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    static Button Button(string name, Transform parent)
    {
        var button = Make<Button>(name, parent);
        // The sprite is named after the button; States later replaces it on buttons that have
        // state sprites.
        button.gameObject.AddComponent<Image>().sprite = Sprite.Create(name);
        return button;
    }

    // the stand, highlight and select sprites of a button of the given kind
    static void States(GameObject but, ButTypeMgr.ButType type)
    {
        // Sprites are named "<button>.stand", ".highlight" and ".select"; the stand sprite becomes
        // the Image's sprite.
        var state = but.AddComponent<ButStateEvent>();
        state.mButType = type;
        state.mStandSprite = Sprite.Create(but.name + ".stand");
        state.mHighlightSprite = Sprite.Create(but.name + ".highlight");
        state.mSelectSprite = Sprite.Create(but.name + ".select");
        but.GetComponent<Image>().sprite = state.mStandSprite;
    }

    static void Bone(string name, GameObject parent, Vector3 position, Vector3 size, Material material)
    {
        var bone = Box(name, parent, position, size, material);
        // The collider shares the cube mesh. The ActiveModel tag is copied onto any piece cut from
        // the bone.
        bone.AddComponent<MeshCollider>().sharedMesh = box;
        bone.tag = "ActiveModel";
    }

    static void Face<T>(GameObject navigator, Vector3 offset, Color color) where T : Component
    {
        // Each face is named after its script, e.g. FrontRot, and gets a fresh material in its own
        // colour.
        var face = Box(typeof(T).Name, navigator, offset, Vector3.one * 0.6f, new Material(Shader.Find("Standard")) { color = color });
        face.AddComponent<BoxCollider>();
        face.AddComponent<T>();
    }

    static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, Material material)
    {
        var filter = Make<MeshFilter>(name, parent.transform);
        filter.sharedMesh = box;
        filter.gameObject.AddComponent<MeshRenderer>().sharedMaterial = material;
        // Position and scale are local to the parent, so bones follow the Models root and faces
        // follow the Navigator.
        filter.transform.localPosition = position;
        filter.transform.localScale = size;
        return filter.gameObject;
    }

    // a unit cube, each face's triangles facing out along Cross(b - a, c - a)
    static Mesh BoxMesh()
    {
        var mesh = new Mesh();
        // u gives each face one in-plane axis and v = Cross(n, u) gives the other. For the +x
        // face, u = up and v = forward.
        Vector3[] n = { Vector3.right, -Vector3.right, Vector3.up, -Vector3.up, Vector3.forward, -Vector3.forward };
        Vector3[] u = { Vector3.up, Vector3.forward, Vector3.forward, Vector3.right, Vector3.right, Vector3.up };
        // Four vertices per face, 24 in all, so each face has its own normals; 36 indices make two
        // triangles per face.
        mesh.vertices = new Vector3[24];
        mesh.normals = new Vector3[24];
        mesh.uv = new Vector2[24];
        mesh.triangles = new int[36];
        for (int f = 0; f < 6; f++)
        {
            var v = Vector3.Cross(n[f], u[f]);
            for (int k = 0; k < 4; k++)
            {
                // k goes round the square: (a,b) = (-.5,-.5), (.5,-.5), (.5,.5), (-.5,.5). The +x
                // face's first vertex is therefore (0.5, -0.5, -0.5).
                float a = k == 1 || k == 2 ? 0.5f : -0.5f, b = k >= 2 ? 0.5f : -0.5f;
                mesh.vertices[f * 4 + k] = n[f] * 0.5f + u[f] * a + v * b;
                mesh.normals[f * 4 + k] = n[f];
                // UVs stretch each face over 0..1 in both directions.
                mesh.uv[f * 4 + k] = new Vector2(a + 0.5f, b + 0.5f);
            }
            // Both triangles start at corner 0, so the square is split along its 0–2 diagonal.
            int[] quad = { 0, 1, 2, 0, 2, 3 };
            for (int k = 0; k < 6; k++) mesh.triangles[f * 6 + k] = f * 4 + quad[k];
        }
        return mesh;
    }
}
