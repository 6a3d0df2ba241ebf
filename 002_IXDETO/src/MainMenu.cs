/*
 * Drives the main menu's section list and work list. At start it builds one button per section,
 * selects one and fills the work list from MainMenuInfoContainer. Section clicks and work-type and
 * class changes all go through GeneralChangeHandler, which rebuilds the work list from the current
 * section id, work type and class label. Typing more than two characters into the search box adds
 * a temporary search-result section button with id 999 and dims the type and class filters.
 * Clearing the search removes that button and restores the section that was selected before. Work
 * buttons are parked in a pool object and reused instead of destroyed.
 */
using System;
using IXDETO;
using IXDETO.MainMenu;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainMenu : MonoBehaviour, FocusController.IFocusable, GUIManager.IGUIComponent
{
    // Inspector
    public MainMenuClassChoicer ClassChoicer;
    public UITable WorkList;
    public UITable SectionList;
    public UIScrollBar ScrollBar;
    public MainMenuTypeChoicer TypeChoicer;
    public UIInput SearchInput;
    public UILabel SectionNameLabel;

    /// <summary>
    /// Compared with the class choicer's current text. Entries 1 to 3 map to class filters 7, 8 and
    /// 9 in CreateCurrentConditions. Entry 0, or any other text, means no class filter.
    /// </summary>
    private readonly string[] classValues = {"Все классы", "7 класс", "8 класс", "9 класс"};

    private MetaInfo.SceneType currentWorkType;
    private int currentSectionId;
    /// <summary>
    /// Last class label read from ClassChoicer. It is compared as a string, so it filters only when
    /// it matches a classValues entry exactly.
    /// </summary>
    private string oldClassValue;
    private MainMenuSectionButton currentSectionButton;
    /// <summary>
    /// Section to return to when the search section is removed; every ordinary section click also
    /// updates it.
    /// </summary>
    private MainMenuSectionButton currentButtonBeforeSearch;
    private MetaInfo.SceneMetaInfoBuild[] currentWorks;
    private MainMenuSectionButton searchSectionButton;
    private GameObject mainMenuListButtonPrefab;

    public Action OnVisibleChange = () => { };

    #region Visibility changer

    public bool Visibility
    {
        get { return gameObject.activeSelf; }
        // Showing is refused unless the loaded level index is 1, in which case the object is
        // forced inactive. OnVisibleChange still fires whenever the requested value differs from
        // the current one, even if the object ends up unchanged.
        set
        {
            if (value != Visibility)
            {
                if (value && Application.loadedLevel != 1)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(value);
                }
                OnVisibleChange();
            }
        }
    }

    #endregion

    #region For inspector usage

    public void CloseButtonClick()
    {
        Visibility = false;
    }

    public void ClickOnBody()
    {
        GUIManager.Instance.FocusController.Focus(this);
    }

    #endregion

    #region IFocusable

    public void OnReceiveFocus()
    {
    }

    public void OnLostFocus()
    {
    }

    #endregion

    #region IGUIComponent

    public void Default()
    {
        Visibility = false;
    }

    #endregion
    
    /// <summary>
    /// Moves the selection highlight to the clicked button. The search section (id 999) reruns the
    /// text search without touching currentSectionId, so the pre-search section stays remembered.
    /// </summary>
    public void ClickOnSectionButton(MainMenuSectionButton button)
    {
        ClickOnBody();

        // currentSectionButton must already be set; Start calls this with the button chosen in
        // CreateSectionList.
        currentSectionButton.SetSelect(false);
        currentSectionButton = button;
        currentSectionButton.SetSelect(true);
        if (button.section.Id == 999) //result of search
        {
            var works = MainMenuInfoContainer.GetWorkInfo(CreateFindByTextCondition()).ToArray();
            CreateWorkList(works);
            EnableFilters(false);
        }
        else
        {
            currentSectionId = button.section.Id;
            SectionNameLabel.text = button.section.Name;
            currentButtonBeforeSearch = button;
            GeneralChangeHandler();
            EnableFilters(true);
        }
    }

    public void ChangeWorkType(MetaInfo.SceneType workType)
    {
        currentWorkType = workType;
        GeneralChangeHandler();
    }

    /// <summary>
    /// MainMenuClassChoicer calls this only when a different class value is picked.
    /// </summary>
    public void ChangeClass()
    {
        oldClassValue = ClassChoicer.GetValue();
        GeneralChangeHandler();
    }

    /// <summary>
    /// Order matters here. The prefab must be loaded before CreateWorkList instantiates it, and
    /// CreateSectionList must run before the last call so currentSectionButton is set. The
    /// unfiltered list is then replaced by the filtered list for the selected section.
    /// </summary>
    void Start()
    {
        mainMenuListButtonPrefab =
            Resources.Load("GUIPrefabs/MainMenuListButton") as GameObject;

        oldClassValue = ClassChoicer.GetValue();
        CreateSectionList();
        currentWorks = MainMenuInfoContainer.GetWorkInfo(MainMenuQueryCondition.All).ToArray();
        CreateWorkList(currentWorks);

        SearchInput.onChange.Add(new EventDelegate(InputChange));

        ClickOnSectionButton(currentSectionButton);
    }

    void Update()
    {
    }

    /// <summary>
    /// With the default -1 the first created button becomes selected; otherwise the button whose
    /// section Id equals sectionId is selected.
    /// </summary>
    private void CreateSectionList(int sectionId = -1)
    {
        var sections = MainMenuInfoContainer.GetSectionInfo();

        foreach (var item in sections)
        {
            CreateSectionButton(sectionId, item);
        }

        currentSectionButton.SetSelect(true);

        SectionList.repositionNow = true;

        //if few list items disable scroll
        if (sections.Length < 12)
        {
            SectionList.GetComponent<UIDraggablePanel>().enabled = false;
        }
    }

    private void CreateSectionButton(int sectionId, LegacySection item)
    {
        var listButton = (GameObject) Instantiate(Resources.Load("GUIPrefabs/MainMenuSectionButton"));
        listButton.transform.parent = SectionList.transform;
        listButton.transform.localScale = new Vector3(1f, 1f, 1f);
        listButton.transform.localPosition = new Vector3(listButton.transform.localPosition.x,
            listButton.transform.localPosition.y, 0f);
        var scr = listButton.GetComponent<MainMenuSectionButton>();
        scr.mainMenu = this;
        // Only the first button claims the selection here, because currentSectionButton is
        // non-null after it.
        if (sectionId == -1)
        {
            if (currentSectionButton == null)
            {
                currentSectionButton = scr;
            }
        }
        else if (item.Id == sectionId)
        {
            currentSectionButton = scr;
        }
        scr.SetText(item.Name);
        scr.section = item;
    }

    /// <summary>
    /// Finds the pool by name with GameObject.Find, so a pool from an earlier build is reused. A
    /// missing pool is created with a DontDestroyOnLoad component.
    /// </summary>
    private void CreateWorkList(IEnumerable<MetaInfo.SceneMetaInfoBuild> works)
    {
        //ищем в корневом объекте наличие пула созданных кнопок
        var pull = GameObject.Find("MainMenuListButtonPull");
        if (pull == null)
        {
            pull = new GameObject("MainMenuListButtonPull", typeof (DontDestroyOnLoad));
        }

        // The copy is sorted with MetaInfo.SceneMetaInfoBuild.Comparer; the caller's sequence is
        // left unchanged.
        List<MetaInfo.SceneMetaInfoBuild> worksList = new List<MetaInfo.SceneMetaInfoBuild>(works);
        //sort works by name
        worksList.Sort(new MetaInfo.SceneMetaInfoBuild.Comparer());

        //переносим существующие кнопки в корневой объект
        while (WorkList.transform.childCount > 0)
        {
            // Always takes child 0 because reparenting removes it from WorkList, so the loop ends
            // once WorkList is empty.
            var child = WorkList.transform.GetChild(0);
            child.parent = pull.transform;
            child.gameObject.SetActive(false);
        }

        //если в корневом объекте имеются неактивные кнопки, пытаемся их задействовать
        foreach (var item in worksList)
        {
            GameObject listButton;
            if (pull.transform.childCount > 0)
            {
                // Child 0 of the pool is inactive and leaves the pool when reparented, so each
                // iteration takes the next free button.
                listButton = pull.transform.GetChild(0).gameObject;
                listButton.SetActive(true);
            }
            else
            {
                listButton = (GameObject)Instantiate(mainMenuListButtonPrefab);
            }
            listButton.transform.parent = WorkList.transform;
            listButton.transform.localScale = new Vector3(1f, 1f, 1f);
            listButton.transform.localPosition = new Vector3(listButton.transform.localPosition.x,
                listButton.transform.localPosition.y, 0f);
            var scr = listButton.GetComponent<MainMenuListButton>();
            scr.SetWork(item);
            // Links the button to the work list's draggable panel so dragging on a button scrolls
            // the list.
            listButton.GetComponent<UIDragPanelContents>().draggablePanel = WorkList.GetComponent<UIDraggablePanel>();
        }

        StartCoroutine(DefferedReposition());
    }

    /// <summary>
    /// Waits for two end-of-frame points, then resets the scroll bar to 0, repositions the table
    /// and fixes its x at -165.
    /// </summary>
    private IEnumerator DefferedReposition()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        ScrollBar.value = 0f;
        WorkList.Reposition();
        Vector3 locPos = WorkList.transform.localPosition;
        WorkList.transform.localPosition = new Vector3(-165f, locPos.y, locPos.z);
    }

    private void InputChange()
    {
        // Search needs at least three characters. Each change above that reruns the search, but
        // the search section button is created only once.
        if (SearchInput.value.Length > 2)
        {
            var works = MainMenuInfoContainer.GetWorkInfo(CreateFindByTextCondition()).ToArray();
            CreateWorkList(works);

            if (searchSectionButton == null)
            {
                var listButton = (GameObject) Instantiate(Resources.Load("GUIPrefabs/MainMenuSectionButton"));
                listButton.transform.parent = SectionList.transform;
                listButton.transform.localScale = new Vector3(1f, 1f, 1f);
                listButton.transform.localPosition = new Vector3(listButton.transform.localPosition.x,
                    listButton.transform.localPosition.y, 0f);
                var scr = listButton.GetComponent<MainMenuSectionButton>();
                scr.mainMenu = this;
                scr.SetText("Результаты поиска");
                // Id 999 marks the search section; ClickOnSectionButton checks for it.
                scr.section = new LegacySection() {Id = 999};

                searchSectionButton = scr;
                searchSectionButton.transform.SetAsFirstSibling();

                // Remembers the section to return to when the search is cleared.
                currentButtonBeforeSearch = currentSectionButton;
                currentSectionButton.SetSelect(false);
                currentSectionButton = searchSectionButton;
                SectionList.Reposition();
                searchSectionButton.SetSelect(true);
                EnableFilters(false);
            }
        }
        else if (searchSectionButton != null)
        {
            // Dropping to two or fewer characters while a search is active destroys the search
            // button and reapplies the remembered section's filters.
            Destroy(searchSectionButton.gameObject);
            searchSectionButton = null;
            currentSectionButton.SetSelect(false);
            currentSectionButton = currentButtonBeforeSearch;
            currentSectionButton.SetSelect(true);
            SectionList.Reposition();
            GeneralChangeHandler();
            EnableFilters(true);
        }
    }

    private void EnableFilters(bool enable)
    {
        TypeChoicer.SetEnable(enable);
        ClassChoicer.SetEnable(enable);
    }

    private void GeneralChangeHandler()
    {
        var works = MainMenuInfoContainer.GetWorkInfo(CreateCurrentConditions()).ToArray();
        CreateWorkList(works);
    }

    private MainMenuQueryCondition CreateCurrentConditions()
    {
        // For example, a label equal to classValues[2] gives WorkLevel 8. With currentSectionId 3
        // the condition then keeps class-8 works of section 3. A value of 0 means no class filter
        // in MainMenuQueryFilter.
        int classFiltrt = 0;
        //process assumption that we allways have 4 types of classes
        // (default) all - 1, 7 - 2, 8 - 3, 9 - 4
        if (oldClassValue == classValues[1])
        {
            classFiltrt = 7;
        }
        else if (oldClassValue == classValues[2])
        {
            classFiltrt = 8;
        }
        else if (oldClassValue == classValues[3])
        {
            classFiltrt = 9;
        }

        return new MainMenuQueryCondition()
        {
            TypeOfWork = currentWorkType,
            WorkLevel = classFiltrt,
            SectionID = currentSectionId
        };
    }

    private MainMenuQueryCondition CreateFindByTextCondition()
    {
        // Only the search text is set. Section and class stay 0, and the work type keeps its
        // default value.
        return new MainMenuQueryCondition()
        {
            SceneNameTemplate = SearchInput.value
        };
    }
}
