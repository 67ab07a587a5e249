using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Full popup listing unlocked main ships in a centered drag grid. The centered ship can be put
/// into one of three favorite slots.
/// </summary>
public class FavorPanel : MonoBehaviour {
    public UILabel      MyMainPlaneTITLE;
    public UILabel      TitleLabel;
    public UILabel      ParnetName;
    public UILabel      ParnetAbilty;
    public UIButton     BtnOpen;
    public UIButton     BtnClose;

    public GameObject   Container;
    public GameObject   MainPlanePrefab;
    public UIDraggablePanel dragPanel;

    private UIPanel root;

    private bool s_active = false;

	/// <summary>
	/// 즐겨찾기 UI 설정
    /// 0 ActiveRoot(Panel)
    /// a   ActiveRootScroll
    /// b     ActiveRootScrollRoot(UIGrid,Content)
     /// c       Item icon
	/// </summary>
	public bool ActiveFavorPanel {
        get {return s_active;}
        set { 
            // Opening resets the local slots and rebuilds the items, which refills the slots from
            // each ship's Favorite. After that the saved keys are cleared and rewritten.
            // ResetFavor must come before CreateMainPlane, and SaveData after it.
            s_active = value;

            if(gameObject.active != value)
            {
                NGUITools.SetActive(this.gameObject, s_active);
            }

            if (s_active) {
                // 로컬 데이터 RESET
                Global.FavorData.ResetFavor();

                // UI Reset
                RemoveUI();
                CreateMainPlane();

                // 실제 데이터 Reset
                Global.FavorData.ClearData();
                Global.FavorData.SaveData();
            }
        }
    }

    /// <summary>
    /// An index with no matching main ship is ignored.
    /// </summary>
    private void UpdateMainPlaneInfo(int index, int FavorCount)
    { 
        // null 체크
        MainShipInfo mainship = Global.Player.Inventory.FindMainShip(index);
        if (mainship != null)
        {
            mainship.Favorite = FavorCount;
        }
    }

	// Use this for initialization
	void Start () {
        // 드래그 이벤트핸들러 등록
        if ((dragPanel != null))
        {
            // When a drag ends, the centered item is selected and the info labels are refreshed.
            dragPanel.onDragFinished += OnDragFinished;
        }

        // 아이템 컨테이너 체크
        if (Container == null)
        {
            // 그리그가 있나 체크
            UIGrid grid = gameObject.GetComponent<UIGrid>();

            // An existing UIGrid on this object makes the panel itself the container.
            if (grid == null)
            {
                // 없다면 현재 게임오브잭트에 구분용 UIGrid 부착
                UIGrid temp = gameObject.AddComponent<UIGrid>();
            }
            else
            {
                // container를 게임오브넥트로 지정
                Container = gameObject;
            }
        }

        // Cached here. RemoveUI looks it up again if opening happens before Start.
        root = NGUITools.FindInParents<UIPanel>(this.gameObject);

        initTitle();
	}

    private void initTitle()
    {
        QDataUIText findText = GaldeVioDataMgr.Get.FindUIText(eUIText.TextAtID293);
        if (null != MyMainPlaneTITLE)
        {
            if (null != findText)
            {
                MyMainPlaneTITLE.text = findText.Context;
            }
        }

        findText = GaldeVioDataMgr.Get.FindUIText(eUIText.TextAtID294);
        if (null != TitleLabel)
        {
            if (findText != null)
            {
                TitleLabel.text = findText.Context;
            }
        }
    }
	
	void OnDragFinished () {
        // 드래그 핸들러 (이제 Center에 찾을아이템만 근거로 추가작업 수행
        PlaneItemUI target = GetCenterItem();
        if (null != target)
        {
            target.IsSelect = true;
        }

        // UI Update
        UpdateUI();
	}

    /// @brief Panel Gird에 Attach된 UICenterOnChild를 가지고 있는 GameObject를 찾는다.
    /// 거기에 부착된 PlaneItemUI 컴포넌트를 넘겨준다.
    private PlaneItemUI GetCenterItem() {
        // Needs UICenterOnChild on the container. Returns null when no item is centered.
        UICenterOnChild child = Container.GetComponent<UICenterOnChild>();
        if (null == child)
        {
            return null;
        }

        GameObject target = child.centeredObject;
        if (target == null)
        {
            return null;
        }

        return target.GetComponent<PlaneItemUI>();
    }

	void Update () {
	}

    private void UpdateUI() {
        PlaneItemUI target = GetCenterItem();
        if (null == target)
        {
            return;
        }

        MainShipInfo findMainship = Global.Player.Inventory.FindMainShip(target._Index);
        if (null == findMainship)
        {
            return;
        }

        WritePlaneAbility(findMainship);

        // A bookmarked item shows the cancel label (Enable) and any other item shows the register
        // label (Disable).
        EventHandler_SetFavor.eState next_state = target.IsBookMark ?
            EventHandler_SetFavor.eState.Enable :
            EventHandler_SetFavor.eState.Disable;

        ChangeButtonState(next_state);
    }

    /// @brief 게임에 정의된 데이터만큼 기체를 생성한다.
    private void CreateMainPlane() {
        PlayerInfo playerinfo = Global.Player;
        if (null == playerinfo) {
            return;
        }

        // 1. PlayerInfo에서 Main Plane 리스트를 가지고 온다.
        List<MainShipInfo> mainshipList = playerinfo.Inventory.MainShipList;

        // 2. 리스트 갯수만큼 객체 생성 - 실패
        for (int i = 0; i < mainshipList.Count; ++i) {
            MainShipInfo mainship = mainshipList[i];
            if (mainship == null)
            {
                continue;
            }

            // A locked ship loses its favorite slot and gets no item.
            if (mainship.IsLocked == true)
            {
                mainship.Favorite = -1;
                continue;
            }

            // 생성한 객체와 데이터를 바인딩 시킴.
            PlaneItemUI InitPlaneItemUI = NGUITools.AddChild(Container, MainPlanePrefab).GetComponent<PlaneItemUI>();
            if (null == InitPlaneItemUI) {
                continue;
            }

            InitPlaneItemUI._Index = mainship.Idx;
            InitPlaneItemUI._ItemID = mainship.Id;
            InitPlaneItemUI.IconTextureName = mainship.FindPlaneAbilityData.Icon_Resource;
            InitPlaneItemUI.EventHanndlerState = EventHandler_SetFavor.eState.Disable;
            InitPlaneItemUI.IsSelect = false;
            InitPlaneItemUI.IsFlyTitle = false;
            InitPlaneItemUI.BookMarkIndex = mainship.Favorite;
            InitPlaneItemUI._PlaneType = HangarUIManager.UI_PLANETYPE.PLANE_MAIN;
            InitPlaneItemUI.BasePlaneID = mainship.FindPlaneAbilityData.BaseGroup;    // 베이스가 있는지 체크
  
            // The ship's Favorite is used as the slot number. A value outside 0 to 2 is dropped by
            // SetFavor.
            if (mainship.Favorite != -1)
            {
                // 로컬 즐겨찾기 항모 인덱스 세팅
                Global.FavorData.SetFavor(mainship.Favorite, mainship.Idx);
            }
        }

        // 4. 그리그 재정렬
        RefreshRootGrid();
    }

 

    private void RemoveUI()
    {
        // 자식 갯수 체크
        int childCount = Container.transform.GetChildCount();
        if(childCount <= 0)
        {
            return;
        }

        // panel에 붙어 있는 UIDragPanel 참조 체크
        if (null == root) {
            root = NGUITools.FindInParents<UIPanel>(gameObject);
        }

        // 상속 되어 있음으로 default값을 기억시킴.
        // UI가 객체들이 날아가는 도중에 끈어지는 현상을 잠시간 우회 방지 하기 위한 백업
        bool b = root.SourceClipRender;

        // Clipped rendering is switched off while items are destroyed, then set back to the saved
        // value.
        root.SourceClipRender = false;

        // 생성한 아이템 삭제
        for (int i = childCount - 1; i >= 0; --i)
        {
            Transform child = Container.transform.GetChild(i);

            if (child != null)
            {                
                NGUITools.DestroyImmediate(child.gameObject);
            }
        }

        // 삭제시 드래그 패널 재배치 및 포지션 초기화
        bool resetBounds = dragPanel.RestrictWithinBounds(true);

        SpringPanel spring = root.GetComponent<SpringPanel>();
        if (spring != null)
        {
            Vector3 center = spring.target;
            // The spring target goes back to the origin, so the list scrolls back to its start.
            center.Set(0f, 0f, 0f);
            spring.target = center;
        }

        // 백업한 Default 값을 세우기
        root.SourceClipRender = b;

        Container.transform.DetachChildren();
    }


    /// @brief container == Grid(UIGrid)
    private void RefreshRootGrid()
    {
        // Repositions right now instead of waiting for the grid's deferred flag.
        Container.GetComponent<UIGrid>().repositionNow = false;
        Container.GetComponent<UIGrid>().Reposition();

        // 그리드 재배치 시점 - UIDraPanel에 반영한다.
        NGUITools.FindInParents<UIPanel>(this.gameObject).Refresh();

        // 위치 재조정
        UICenterOnChild child = Container.GetComponent<UICenterOnChild>();

        if (null != child)
        { 
            child.Recenter();
            // Acts as if a drag just ended, so the centered item is selected and the labels
            // updated.
            OnDragFinished();
        }
    }
   
    private void WritePlaneAbility(MainShipInfo ship) {
        if (null != ParnetName) {
            ParnetName.text = ship.FindPlaneAbilityData.PlaneName;
        }
        //"등급 {0}\n무장 {1}\n장갑 {2}";

        QDataUIText Formart = GaldeVioDataMgr.Get.FindUIText(eUIText.TextAtID121);
        if (Formart == null) { 
            return;
        }

        // The format text takes three values in this order: ability, bullet and bomb part levels.
        string data = string.Format(Formart.Context, 
            ship.aeAbility.AbilityData.PartsLevel,
            ship.aeBullet.WeaponData.PartsLevel,
            ship.aeBomb.BombData.PartsLevel
            );
        if (ParnetAbilty)
        {
            ParnetAbilty.text = data;
        }
    }

    // 버튼 상태 변경 (비 활성화, 취소하기)
    private void ChangeButtonState(EventHandler_SetFavor.eState state)
    { 
        // 이벤트 핸들러!!
        EventHandler_SetFavor target = BtnOpen.GetComponent<EventHandler_SetFavor>();
        if (null != target)
        { 
            // 버튼 상태 변경
            target.EventHanndlerState = state;
        }
    }

    /// <summary>
    /// 버튼 - 등록/취소
    /// </summary>
    /// <param name="target"></param>
    private void EventHandlerSetFavor(GameObject target)
    {
        // Disable (not bookmarked) adds the centered ship and Enable removes it.
        EventHandler_SetFavor target2 = target.GetComponent<EventHandler_SetFavor>();

        switch (target2.EventHanndlerState)
        {
            case EventHandler_SetFavor.eState.Disable:                     
                // 현재 정보를 이용해서 Favor에 마크 삽입
                SetFavorMark();
                break;

            case EventHandler_SetFavor.eState.Enable:
                // 예 선택
                ClearFavorMark();

                break;
        }
    }

    /// @brief 즐겨찾기 설정 #1
    private void SetFavorMark()
    {
        PlaneItemUI item = GetCenterItem();
        if (null != item)
        {
            // 함선 인덱스 추가
            int favorIndex = Global.FavorData.SetFavor(item._Index);
            // -1 means all three slots are taken. The item, the ship and the button are then left
            // unchanged.
            if (favorIndex != -1)
            {
                item.BookMarkIndex = favorIndex;
                // 정보 갱신
                UpdateMainPlaneInfo(item._Index, favorIndex);

                // 버튼 상태 변경
                ChangeButtonState(EventHandler_SetFavor.eState.Enable);
            }                
        }        
    }

    /// @brief 즐겨찾기 해제 #2
    private void ClearFavorMark()
    { 
        PlaneItemUI item = GetCenterItem();
        if (null != item)
        {
            // 함선 인덱스 제거
            int favorIndex = Global.FavorData.RemoveFavor(item._Index);
            // -1 means the ship was not in any slot, so nothing changes.
            if (favorIndex != -1)
            {
                item.BookMarkIndex = -1;
                UpdateMainPlaneInfo(item._Index, -1);

                // 버튼 상태 변경
                ChangeButtonState(EventHandler_SetFavor.eState.Disable);
            }            
        }        
    }


    /// @brief 즐겨찾기 SET 종료 - EndJob #3
    private void EventHandlerSetFavorComplete(GameObject target)
    {
        // Closing packs the slots toward slot 0 and writes each ship's new slot into Favorite
        // before saving. Example: {-1, 12, 5} becomes {12, 5, -1}, so ship 12 gets 0 and ship 5
        // gets 1.
        ActiveFavorPanel = false;

        Global.FavorData.RefreshArray();    // push
        int[] core = Global.FavorData.GetDataArr();
        for (int i = 0; i < core.Length; i++) {
            int index = core[i];
            if(index != -1)
            {
                MainShipInfo target2 = Global.Player.Inventory.FindMainShip(index);
                target2.Favorite = i;
            }
        }

       Global.FavorData.SaveData();

        HangarUIManager.Get._PlaneType = HangarUIManager.Get._PlaneType;
    }

    void OnEnable() {
        // Opening from the inactive state runs the rebuild twice: once through this handler during
        // SetActive, and once more in the setter.
        ActiveFavorPanel = s_active;
    }
}
