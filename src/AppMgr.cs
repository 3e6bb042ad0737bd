/*
 * Builds the app's set of controllers. During Awake it attaches one of each controller component
 * to its own GameObject and keeps each in a public field, so other scripts reach them through
 * AppMgr.Self. AddComponent runs a new component's Awake at once but holds back its Start, so all
 * these fields are filled before any controller's Start reads them. ModelsMgr, LoadDate, NoteCtrl
 * and ResetSceneBut are singletons as well, so they can also be reached through their own Self.
 */
using UnityEngine;
public class AppMgr : Singleton<AppMgr>
{

    [HideInInspector]
    public ModelsMgr ModelsMgrScript;
    [HideInInspector]
    public FadeOthersCtrl FadeOthersCtrlScript;
    [HideInInspector]
    public HideOthersCtrl HideOthersCtrlScript;
    [HideInInspector]
    public FadeSelectCtrl FadeSelectCtrlScript;
    [HideInInspector]
    public HideSelectCtrl HideSelectCtrlScript;
    [HideInInspector]
    public RefreshSelectState RefreshSelectStateScript;
    [HideInInspector]
    public SelectModelMgr SelectModelMgrScript;
    [HideInInspector]
    public MouseSelectModel MouseSelectModelScript;
    [HideInInspector]
    public Navigation NavigationScript;
    [HideInInspector]
    public QuitCtrl QuitCtrlScript;
    [HideInInspector]
    public ResetSceneBut ResetSceneButScript;
    [HideInInspector]
    public SeparateCtrl SeparateCtrlScript;
    [HideInInspector]
    public NoteCtrl NoteCtrlScript;
    [HideInInspector]
    public LoadDate LoadDateScript;
    [HideInInspector]
    public AnnNum AnnNumScript;
    [HideInInspector]
    public WindowsToolMgr WindowsToolMgrScript;
    [HideInInspector]
    public MouseSplit MouseSplitScript;
    [HideInInspector]
    public CutBut CutButScript;
    [HideInInspector]
    public ButSpriteMgr ButSpriteMgrScript;

    /// <summary>
    /// Made with new in the field initializer, unlike the controllers below, which Init adds as
    /// components on this GameObject.
    /// </summary>
    [HideInInspector]
    public PoolMgr pPoolMgr = new PoolMgr();

    protected override void Awake()
    {
        base.Awake();
        Init();
    }
    //初始化游戏状态
    private void Init()
    {
        ModelsMgrScript = gameObject.AddComponent<ModelsMgr>();
        FadeOthersCtrlScript = gameObject.AddComponent<FadeOthersCtrl>();
        HideOthersCtrlScript = gameObject.AddComponent<HideOthersCtrl>();
        FadeSelectCtrlScript = gameObject.AddComponent<FadeSelectCtrl>();
        HideSelectCtrlScript = gameObject.AddComponent<HideSelectCtrl>();

        RefreshSelectStateScript = gameObject.AddComponent<RefreshSelectState>();
        SelectModelMgrScript = gameObject.AddComponent<SelectModelMgr>();
        MouseSelectModelScript = gameObject.AddComponent<MouseSelectModel>();
        NavigationScript = gameObject.AddComponent<Navigation>();

        QuitCtrlScript = gameObject.AddComponent<QuitCtrl>();
        ResetSceneButScript = gameObject.AddComponent<ResetSceneBut>();
        SeparateCtrlScript = gameObject.AddComponent<SeparateCtrl>();

        LoadDateScript = gameObject.AddComponent<LoadDate>();
        NoteCtrlScript = gameObject.AddComponent<NoteCtrl>();
        AnnNumScript = gameObject.AddComponent<AnnNum>();

        WindowsToolMgrScript = gameObject.AddComponent<WindowsToolMgr>();
        MouseSplitScript = gameObject.AddComponent<MouseSplit>();
        CutButScript = gameObject.AddComponent<CutBut>();

        // Added last, yet SelectModelMgr can still cache it in its Start, because that Start only
        // runs after this whole Awake has finished.
        ButSpriteMgrScript = gameObject.AddComponent<ButSpriteMgr>();
    }
}
