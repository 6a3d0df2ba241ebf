/*
 * Builds an on-screen table from the XML in the XML asset. It controls which rows are shown, up to
 * three action buttons, and the checking and filling of cell values. Parse reads the model, and
 * CreateTableConstruction makes one row object per model row through CreateRowContruction, keyed
 * in rows by row ID. The opened IDs in indexes decide what Repaint activates. Start or Load must
 * build rows before any index, cell or check method runs, since all of them read rows. Every cell
 * value change, opening change and visibility change ends in changeValuesEvent.
 */
using DG.Tweening;
using NewModelData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

public class Table : MonoBehaviour {
	/// <summary>
	/// Snapshot of one button's label text, active flag and click delegate, taken by
	/// SaveButtonState and put back by LoadSavedButtonState.
	/// </summary>
	private class ButtonState {
		public string buttonName;
		public bool buttonVisible;
		public Action buttonAction;
	}
	public enum Buttons {
		First, Second, Third
	}
	/// <summary>
	/// Row objects keyed by the ID of their model row, filled by CreateTableConstruction.
	/// </summary>
	private Dictionary<int, TableRow> rows;

	public Action firstButtonClick = delegate() { };
	public Action secondButtonClick = delegate() { };
	public Action thirdButtonClick = delegate() { };
	public Action closeTableEvent = delegate() { };
	public Action changeValuesEvent = delegate() { };

	public TextAsset XML;

	private TableModel model;

	public UITable rowContainer;

	public GameObject buttonFirst, buttonSecond, buttonThird;
	public UIWidget backWidget;

	private ButtonState firstButtonSavedState, secondButtonSavedState, thirdButtonSavedState;

	private List<int> indexes = new List<int>();
	private List<int> INDEXES {
		get{
			return indexes;
		}
	}
	/// <summary>
	/// Set by Load so that a later Start does not parse and build the rows a second time, which
	/// would instantiate a duplicate set of row objects.
	/// </summary>
	private bool isLoaded;

	void Start(){
		// Without a prior Load the table builds itself here. Its rows start inactive, but the
		// table object keeps its current active state.
		if (!isLoaded) {
			Parse (XML);
			rows = CreateTableConstruction ();
		}
	}
	/// <summary>
	/// Builds the table ahead of Start, then hides it through SetVisible(false), which also fires
	/// closeTableEvent and changeValuesEvent.
	/// </summary>
	public void Load(){
		Parse (XML);
		rows = CreateTableConstruction ();
		isLoaded = true;

		SetVisible (false);
	}

	/// <summary>
	/// Creates every row object, then makes one button visible and sets its label per model button.
	/// Dictionary.Add throws if two model rows share an ID. Buttons with no model entry keep their
	/// current active state.
	/// </summary>
	Dictionary<int, TableRow> CreateTableConstruction(){
		Dictionary<int, TableRow> _rows = new Dictionary<int, TableRow> ();
		foreach (Row r in this.model.ROWS) {
			TableRow _r = CreateRowContruction (r);
			_rows.Add (_r.id, _r);
		}
		// Index 0 maps to the first button, 1 to the second and 2 to the third. Any later model
		// button falls through to First and overwrites its name.
		for (int i = 0; i < this.model.Info.Buttons.Count; i++) {
			Button b = this.model.Info.Buttons [i];
			Buttons bu = Buttons.First;
			if (i == 0)
				bu = Buttons.First;
			if (i == 1)
				bu = Buttons.Second;
			if (i == 2)
				bu = Buttons.Third;
			SetButtonVisible (bu, true);
			SetButtonName (bu, b.DefaultValue.mValue);
		}
		// Repositions once after all rows are parented, so the container lays them out together.
		rowContainer.Reposition ();
		return _rows;
	}
	/// <summary>
	/// Hides every child of the container, then activates only the open rows that exist in rows,
	/// laying out each row before the container. Open IDs with no row are ignored.
	/// </summary>
	void Repaint(){
		foreach (Transform obj in rowContainer.transform) {
			obj.gameObject.SetActive (false);
		}
		for (int i = 0; i < INDEXES.Count; i++) {
			TableRow r;
			if (rows.TryGetValue (INDEXES [i], out r)) {
				r.gameObject.SetActive(true);
				r.table.Reposition ();
			}
		}
		rowContainer.Reposition ();
		changeValuesEvent ();
	}
	/// <summary>
	/// Instantiates a row prefab and one cell prefab per model item, chosen by the item's exact
	/// runtime type. A subclass of a listed type, or an Input with a type argument other than
	/// string, int or float, gets the void prefab from the else branch.
	/// </summary>
	TableRow CreateRowContruction(Row row){
		GameObject _r = (GameObject)Instantiate (Resources.Load("GUIPrefabs/TableRow"));
		TableRow rCon = _r.GetComponent<TableRow> ();
		rCon.id = row.ID;
		_r.name = OtherUtils.Number2String(row.ID, false);
		foreach (ModelItemParent item in row.ITEMS) {
			GameObject _item = null;
			if (item.GetType() == typeof(Label)) {
				_item = LabelInizialization (item);
				OtherUtils.AddObjectToParentWithNormalScale(_item, rCon.gameObject);
			} else if (item.GetType() == typeof(Input<string>)) {
				_item = InputInizialization<string> (item);
				OtherUtils.AddObjectToParentWithNormalScale(_item, rCon.gameObject);
			} else if (item.GetType() == typeof(Input<int>)) {
				_item = InputInizialization<int> (item);
				OtherUtils.AddObjectToParentWithNormalScale(_item, rCon.gameObject);
			} else if (item.GetType() == typeof(Input<float>)) {
				_item = InputInizialization<float> (item);
				OtherUtils.AddObjectToParentWithNormalScale(_item, rCon.gameObject);
			} else if (item.GetType() == typeof(NewModelData.Void)) {
				_item = VoidInizialization (item);
				OtherUtils.AddObjectToParentWithNormalScale(_item, rCon.gameObject);
			} else if(item.GetType() == typeof(List)){
				_item = ListInizialization (item);
                OtherUtils.AddObjectToParentWithNormalScale(_item, rCon.gameObject);
			} else {
				_item = VoidInizialization (item);
				OtherUtils.AddObjectToParentWithNormalScale(_item, rCon.gameObject);
			}
			// Cell objects are named row index, underscore, column index, e.g. "2_3" for I=2 and
			// J=3.
			_item.name = item.I+"_"+item.J;
			TableComponentParent _component = _item.GetComponent<TableComponentParent> ();
			if (_component != null) {
				// Forwards each cell's own change to changeValuesEvent, so table listeners see
				// every edit without subscribing to cells one by one.
				_component.valueChange += () => {
					changeValuesEvent ();
				};
			}
		}

		// The row receives the container before Init runs. It then stays inactive until its ID is
		// opened.
		rCon.rowContainer = this.rowContainer;
		rCon.Init ();
		_r.SetActive (false);
		
		OtherUtils.AddObjectToParentWithNormalScale(_r, rowContainer.gameObject);
		return rCon;
	}

	/// <summary>
	/// Lays out rows every frame and sizes the BoxCollider on this object to the back widget. A
	/// BoxCollider must be present on the same GameObject, or this throws each frame.
	/// </summary>
	void Update(){
		this.rowContainer.Reposition ();
		BoxCollider box = GetComponent<BoxCollider> ();
		box.size = new Vector3 (backWidget.width, backWidget.height, 1);
	}
		
	/// <summary>
	/// Expects a root element named TableModel. A null asset leaves the previous model in place, so
	/// a build after it uses that model.
	/// </summary>
	public void Parse(TextAsset xml){
		if (xml != null) {
			XmlDocument doc = new XmlDocument ();
			doc.LoadXml (xml.text);
			this.model = TableModel.LoadFromXml (doc.SelectSingleNode ("TableModel"));
		}
	}

	GameObject LabelInizialization(ModelItemParent item){
		Label lab = (Label)item;
		GameObject prefab = (GameObject)Instantiate (Resources.Load ("GUIPrefabs/TableLabel"));
		TableLabel _lab = prefab.GetComponent<TableLabel> ();
		_lab.Initialization (lab);
		return prefab;
	}
	GameObject InputInizialization<T>(ModelItemParent item){
		Input<T> inp = item as Input<T>;
		GameObject prefab = (GameObject)Instantiate (Resources.Load ("GUIPrefabs/TableInput"));
		TableInput _inp = prefab.GetComponent<TableInput> ();
		_inp.Initialization (inp);
		return prefab;
	}

	GameObject VoidInizialization(ModelItemParent item){
		GameObject prefab = (GameObject)Instantiate (Resources.Load ("GUIPrefabs/TableVoid"));
		TableVoid _void = prefab.GetComponent<TableVoid> ();
		_void.Initialization (item);
		return prefab;
	}
	GameObject ListInizialization(ModelItemParent item){
		List list = item as List;
        GameObject prefab = (GameObject)Instantiate (Resources.Load ("GUIPrefabs/TableList"));
		TableList _list = prefab.GetComponent<TableList> ();
		_list.Initialization (list);
		return prefab;
	}

	public void Close(){
		SetVisible (false);
	}

	/// <summary>
	/// Showing only takes effect with at least one open row. With none, the call acts like hiding:
	/// it fires closeTableEvent and leaves the object inactive. Every path ends with
	/// changeValuesEvent.
	/// </summary>
	public void SetVisible(bool visible){
		if (visible) {
			if (INDEXES.Count > 0) {
				this.gameObject.SetActive (visible);
				changeValuesEvent ();
			} else {
				closeTableEvent ();
				this.gameObject.SetActive (false);
				changeValuesEvent ();
			}
		} else {
			closeTableEvent ();
			this.gameObject.SetActive (visible);
			changeValuesEvent ();
		}
	}
	public bool IsVisible(){
		return gameObject.active;
	}
	/// <summary>
	/// Opens each ID that has a row and is not open yet, renaming that row object from its new
	/// position in the open list, e.g. the third opened row is named from 2. Unknown and already
	/// open IDs are skipped. Repaint runs once at the end, and only if something was added.
	/// </summary>
	public	void AddIndexesToOpen(List<int> indexList){
		bool change = false;
		foreach( int itemIndex in indexList){
			if(rows.ContainsKey(itemIndex)){
				if(!INDEXES.Contains(itemIndex)){
					INDEXES.Add(itemIndex); //ИНДЕКСЫ ЭТО ОТНОСИТЕЛЬНЫЕ ПОЗИЦИИ ДЛЯ ОТОБРАЖАЕМЫХ ЯЧЕЕК В ТАБЛИЦЕ
					rows[itemIndex].gameObject.name = OtherUtils.Number2String(INDEXES.Count-1, false);
					change = true;
				}

			}
		}
		if (change) {
			IndexesListChange ();
		}
	}
	/// <summary>
	/// Closes the listed IDs that are open. The remaining rows keep the names they got when opened.
	/// Repaint runs once, and only on change.
	/// </summary>
	public	void RemoveIndexesFromOpen(List<int> indexList){
		bool change = false;
		foreach( int itemIndex in indexList){
			if(rows.ContainsKey(itemIndex)){
				if(INDEXES.Contains(itemIndex)){
					INDEXES.Remove(itemIndex);
					change = true;
				}

			}
		}
		if (change) {
			IndexesListChange ();
		}
	}

	/// <summary>
	/// Exchanges the names of two existing rows, naming each from the other's ID: corrA 1 and corrB
	/// 4 names row 1 from 4 and row 4 from 1. The open list is left unchanged, and nothing happens
	/// if either ID has no row.
	/// </summary>
	public void SwapIndexes(int corrA, int corrB){
		if (rows.Keys.Contains(corrA) && rows.Keys.Contains(corrB)) {
			rows [corrA].gameObject.name = OtherUtils.Number2String(corrB, false);
            rows [corrB].gameObject.name = OtherUtils.Number2String(corrA, false);
			this.rowContainer.Reposition ();
			IndexesListChange ();
		}
	}

	/// <summary>
	/// Returns the live list, so a caller's edits change what the next Repaint shows without
	/// triggering one.
	/// </summary>
	public List<int> GetOpenedIndexes(){
		return INDEXES;
	}
		
	void IndexesListChange(){
		Repaint ();
	}
	/// <summary>
	/// Gets the value from cell by coord.
	/// </summary>
	/// <returns>The value from cell by coord.</returns>
	/// <param name="coord">Coord: i = coord[0], j = coord[1]</param>
	public string GetValueFromCellByCoord(int[] coord){
		if (coord.Length > 1) {
			return GetValueFromCellByCoord (coord [0], coord [1]);
		}
		return string.Empty;
	}
	/// <summary>
	/// Gives an empty string when the row ID or the cell ID does not exist.
	/// </summary>
	public string GetValueFromCellByCoord(int i, int j){
		TableComponentParent cell;
		if(GetCellByCoord(i,j, out cell)){ 
			return cell.GetValue();
		}
		return string.Empty;
	}
	/// <summary>
	/// Returns false for a missing cell, otherwise whatever the cell's SetValue reports.
	/// </summary>
	public bool SetValueToCellByCoord(string _value, int i, int j){
		TableComponentParent cell;
		if(GetCellByCoord(i,j, out cell)){ 
			return cell.SetValue(_value);
		}
		return false;
	}
	/// <summary>
	/// Only stores the text. The cell notices the new formula on its next Update and recalculates
	/// then.
	/// </summary>
	public void SetFormulaToCellByCoord(string _formula, int i, int j){
		TableComponentParent cell;
		if(GetCellByCoord(i,j, out cell)){ 
			cell.formula = _formula;
		}
	}

	/// <summary>
	/// Does the same lookup as the two-int overload on the first two elements. A shorter array
	/// gives false and a null cell.
	/// </summary>
	public bool GetCellByCoord(int[] coord, out TableComponentParent outCell){
		TableComponentParent outPCell;
        if (coord.Length > 1 && GetCellByCoord(coord[0], coord[1], out outPCell)) {
			outCell = outPCell;
			return true;
		}
		outCell = null;
		return false;
	}
	public bool GetCellByCoord(int i, int j, out TableComponentParent outCell){ //i - row, j - collumn i,j - have key, position is relative
		TableRow outRow;
		TableComponentParent outPCell;
		if (rows.TryGetValue(i, out outRow) && outRow.GetCellById(j, out outPCell)) {
			outCell = outPCell;
			return true;
		}
		outCell = null;
		return false;
	}
	/// <summary>
	/// Invokes whatever delegate is current, which LoadSavedButtonState may have replaced.
	/// </summary>
	public void ClickOnFirstButton(){
		firstButtonClick();
	}
	public void ClickOnSecondButton(){
		secondButtonClick();
	}
	public void ClickOnThirdButton(){
		thirdButtonClick();
	}
	public void SetButtonName(Buttons button, string _name){
		// Writes to the first UILabel found under the button, inactive children included. A button
		// without any label throws.
		GetButtonGameObject (button).GetComponentsInChildren<UILabel> (true)[0].text = _name;
	}
	public string GetButtonName(Buttons button){
		return GetButtonGameObject (button).GetComponentsInChildren<UILabel> (true) [0].text;
	}
	/// <summary>
	/// Returns null for a value outside the three enum members.
	/// </summary>
	GameObject GetButtonGameObject(Buttons button){
		GameObject go = null;
		if(button == Buttons.First){
			go = buttonFirst;
		}
		if(button == Buttons.Second){
			go = buttonSecond;
		}
		if(button == Buttons.Third){
			go = buttonThird;
		}
		return go;
	}
	public void SetButtonVisible(Buttons button, bool visible){
		if(button == Buttons.First){
			buttonFirst.SetActive(visible);
			return;
		}
		if(button == Buttons.Second){
			buttonSecond.SetActive(visible);
			return;
		}
		if(button == Buttons.Third){
			buttonThird.SetActive(visible);
			return;
		}
	}
    /// <summary>
    /// A coordinate without a cell passes the check.
    /// </summary>
    public bool CheckCell(int i, int j, bool onlyOpen = true){
		TableComponentParent cell;
		if (GetCellByCoord (i, j, out cell)) {
			return CheckCell (cell, onlyOpen);
		}
		return true;
	}
	bool CellIsOpen(TableComponentParent cell){
		if (cell is TableComponentParent.TableCell) {
			TableComponentParent.TableCell sell = (TableComponentParent.TableCell)cell;
			if (INDEXES.Contains (sell.GetModelItemParent ().I)) {
				return true;
			} else {
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// With onlyOpen set, closed cells pass without being checked. Cells that are not Checkable
	/// always pass. The rest are checked with color change on.
	/// </summary>
	public bool CheckCell(TableComponentParent cell, bool onlyOpen = true){
		if (onlyOpen) {
			if (!CellIsOpen (cell))
				return true;
		}
		
		if (cell is TableComponentParent.Checkable) {
			TableComponentParent.Checkable quest = (TableComponentParent.Checkable)cell;
			return quest.Check (true);
		}
		return true;
	}

	/// <summary>
	/// Pairs xPos[i] with yPos[i] and ignores entries past the shorter array. The first failing
	/// cell stops the loop.
	/// </summary>
	public bool CheckCells(int[] xPos, int[] yPos, bool onlyOpen = true){
		int len = Math.Min (xPos.Length, yPos.Length);
		for (int i = 0; i < len; i++) {
			if (!CheckCell (xPos [i], yPos [i], onlyOpen))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Walks row IDs from 0 to the row count minus one, e.g. 0, 1 and 2 for three rows, and checks
	/// the cell with this ID in each.
	/// </summary>
	public bool CheckCollumn(int id, bool onlyOpen = true){
		int len = rows.Values.Count;
		for (int i = 0; i < len; i++) {
			if (!CheckCell (i, id, onlyOpen))
				return false;
		}
		return true;
	}

	public bool CheckCollumns(int[] ids, bool onlyOpen = true){
		foreach (int id in ids) {
			if (!CheckCollumn (id, onlyOpen))
				return false;
		}
		return true;
	}

	/// <summary>
	/// An unknown row ID passes.
	/// </summary>
	public bool CheckRow(int rowId, bool onlyOpen = true){
		TableRow row;
		if (rows.TryGetValue (rowId, out row)) {
			return CheckRow(row, onlyOpen);
		}
		return true;
	}

	public bool CheckRow(TableRow row, bool onlyOpen = true){
		foreach (TableComponentParent cell in row.Cells.Values) {
			if (!CheckCell (cell, onlyOpen))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Unknown IDs are skipped, and the first failing row returns false.
	/// </summary>
	public bool CheckRows(int[] rowsIds, bool onlyOpen = true){
		foreach (int id in rowsIds) {
			TableRow row;
			if (rows.TryGetValue (id, out row)) {
				if (!CheckRow (row, onlyOpen))
					return false;
			}
		}
		return true;
	}

	public bool CheckFull(bool onlyOpen = true){
		foreach (TableRow row in rows.Values) {
			if (!CheckRow (row, onlyOpen))
				return false;
		}
		return true;
	}

	/// <summary>
	/// Records the label text, active flag and current click delegate of one button. A later save
	/// overwrites the earlier one.
	/// </summary>
	public void SaveButtonState(Buttons btn){
		switch (btn) {
		case Buttons.First: 
			firstButtonSavedState = new ButtonState () {
				buttonName = GetButtonName (Buttons.First),
				buttonVisible = this.buttonFirst.active,
				buttonAction = firstButtonClick
			};
			break;
		case Buttons.Second: 
			secondButtonSavedState = new ButtonState () {
				buttonName = GetButtonName (Buttons.Second),
				buttonVisible = this.buttonSecond.active,
				buttonAction = secondButtonClick
			};
			break;
		case Buttons.Third: 
			thirdButtonSavedState = new ButtonState () {
				buttonName = GetButtonName (Buttons.Third),
				buttonVisible = this.buttonThird.active,
				buttonAction = thirdButtonClick
			};
			break;
		}
	}

	/// <summary>
	/// Does nothing if the button was never saved. Restoring the delegate drops any handlers added
	/// after the save.
	/// </summary>
	public void LoadSavedButtonState(Buttons btn){
		switch (btn) {
		case Buttons.First: 
			if (firstButtonSavedState != null) {
				this.buttonFirst.active = firstButtonSavedState.buttonVisible;
				SetButtonName (Buttons.First, firstButtonSavedState.buttonName);
				firstButtonClick = firstButtonSavedState.buttonAction;
			}
			break;
		case Buttons.Second: 
			if (secondButtonSavedState != null) {
				this.buttonSecond.active = secondButtonSavedState.buttonVisible;
				SetButtonName (Buttons.Second, secondButtonSavedState.buttonName);
				secondButtonClick = secondButtonSavedState.buttonAction;
			}
			break;
		case Buttons.Third: 
			if (thirdButtonSavedState != null) {
				this.buttonThird.active = thirdButtonSavedState.buttonVisible;
				SetButtonName (Buttons.Third, thirdButtonSavedState.buttonName);
				thirdButtonClick = thirdButtonSavedState.buttonAction;
			}
			break;
		}
	}

	/// <summary>
	/// Copies rows and cells to lists before looping, so the dictionaries are not enumerated
	/// directly while cells revert their values.
	/// </summary>
	public void FillAllRightValues(bool onlyOpened = true){
		List<TableRow> rs = this.rows.Values.ToList();
		foreach (TableRow r in rs) {
			List<TableComponentParent> cs = r.Cells.Values.ToList ();
			foreach (TableComponentParent c in cs) {
				FillCellRightValue (c, onlyOpened);
			}
		}
	}

	/// <summary>
	/// Skips closed cells when onlyOpened is set. It reverts only Checkable cells whose check fails
	/// and leaves correct cells as they are.
	/// </summary>
	public void FillCellRightValue(TableComponentParent cell, bool onlyOpened = true){
		if (onlyOpened) {
			if (!CellIsOpen (cell)) {
				return;
			}
		}
		if (cell is TableComponentParent.Checkable) {
			TableComponentParent.Checkable question = (TableComponentParent.Checkable)cell;
			if (!question.Check (true)) {
				question.RevertToRightValue ();
			}
		}
	}

	/// <summary>
	/// Pairs posX[i] with posY[i] up to the shorter array. Coordinates without a cell are skipped.
	/// </summary>
	public void FillCellsRightValuesByCoor(int[] posX, int[] posY, bool onlyOpened = true){
		int len = Math.Min (posX.Length, posY.Length);
		for (int i = 0; i < len; i++) {
			TableComponentParent cell;
			if (GetCellByCoord (posX [i], posY [i], out cell)) {
				FillCellRightValue (cell, onlyOpened);
			}
		}
	}

	/// <summary>
	/// Takes row IDs from 0 to the row count minus one and combines each with every listed column
	/// ID.
	/// </summary>
	public void FillCollumnsRightValuesByCollumnsIds(int[] collIds, bool onlyOpened = true){
		for (int row = 0; row < rows.Count; row++) {
			foreach (int coll in collIds) {
				TableComponentParent cell;
				if (GetCellByCoord (row, coll, out cell)) {
					FillCellRightValue (cell, onlyOpened);
				}
			}
		}
	}

	public void FillRowsRightValuesByRowsId(int[] rowsIds, bool onlyOpened = true){
		foreach (int id in rowsIds) {
			TableRow row;
			if (rows.TryGetValue (id, out row)) {
				foreach (TableComponentParent cell in row.Cells.Values) {
					FillCellRightValue (cell, onlyOpened);
				}
			}
		}
	}

	/// <summary>
	/// Cells that are not Checkable take no value but still report success.
	/// </summary>
	public bool SetCellRightValue(TableComponentParent cell, string mValue){
		if (cell is TableComponentParent.Checkable) {
			TableComponentParent.Checkable question = (TableComponentParent.Checkable)cell;
			return question.SetRightValue (mValue);
		}
		return true;
	}

	/// <summary>
	/// Uses the length of the shortest of the three arrays. A missing cell or a rejected value
	/// makes the result false, but the loop goes on, so the other cells are still set.
	/// </summary>
	public bool SetCellsRightValuesByCoor(int[] posX, int[] posY, string[] mValues){
		bool succ = true;
		int len = Math.Min (mValues.Length, Math.Min (posX.Length, posY.Length));
		for (int i = 0; i < len; i++) {
			TableComponentParent cell;
			if (GetCellByCoord (posX [i], posY [i], out cell)) {
				if (!SetCellRightValue (cell, mValues [i]))
					succ = false;
			} else {
				succ = false;
			}
		}
		return succ;
	}

	/// <summary>
	/// Value i goes to the cell with this column ID in row ID i. With 3 rows and 5 values, only the
	/// first 3 values are used.
	/// </summary>
	public bool SetCollumnRightValuesByCollumnId(int id, string[] mValues){
		bool succ = true;
		int rowsCount = rows.Count;
		int	len = Math.Min (rowsCount, mValues.Length);
		for (int i = 0; i < len; i++) {
			TableComponentParent cell;
			if (GetCellByCoord (i, id, out cell)) {
				if (!SetCellRightValue (cell, mValues [i]))
					succ = false;
			} else {
				succ = false;
			}
		}
		return succ;
	}

	/// <summary>
	/// Value i goes to cell ID i of the row, up to the smaller of the value count and the row's
	/// cell count. An unknown row returns false.
	/// </summary>
	public bool SetRowRightValuesByRowId(int id, string[] mValues){
		bool succ = true;
		TableRow row;
		if (rows.TryGetValue (id, out row)) {
			int len = Math.Min (mValues.Length, row.Cells.Values.Count);
			for (int i = 0; i < len; i++) {
				TableComponentParent cell;
				if (GetCellByCoord (id, i, out cell)) {
					if (!SetCellRightValue (cell, mValues [i]))
						succ = false;
				} else {
					succ = false;
				}
			}
		} else {
			return false;
		}
		return succ;
	}

	/// <summary>
	/// Counts Checkable cells whose check fails. Check is called with color change on, so counting
	/// also recolors those cells.
	/// </summary>
	public int GetWrongValues(bool onlyOpened = true){
		int count = 0;
		List<TableRow> rs = this.rows.Values.ToList();
		foreach (TableRow r in rs) {
			List<TableComponentParent> cs = r.Cells.Values.ToList ();
			foreach (TableComponentParent c in cs) {
				if (onlyOpened) {
					if (!CellIsOpen (c))
						continue;
				}
				if (c is TableComponentParent.Checkable) {
					TableComponentParent.Checkable question = (TableComponentParent.Checkable)c;
					if (!question.Check (true)) {
						count += 1;
					}
				}
			}
		}
		return count;
	}

	/// <summary>
	/// Opens row ID 0.
	/// </summary>
	public void ShowHeader(){
		AddIndexesToOpen (new List<int>(){ 0 });
	}

	/// <summary>
	/// Opens the lowest ID from 0 to the row count minus one that is not open yet, one row per
	/// call.
	/// </summary>
	public void ShowFirstClosedRow(){
		int rowsCount = rows.Values.Count;
		for (int i = 0; i < rowsCount; i++) {
			if (!INDEXES.Contains (i)) {
				AddIndexesToOpen (new List<int> (){ i });
				break;
			}
		}
	}

	/// <summary>
	/// Opens every not-yet-open ID in that range one at a time, so Repaint runs once per newly
	/// opened row.
	/// </summary>
	public void ShowAllTable(){
		int rowsCount = rows.Values.Count;
		for (int i = 0; i < rowsCount; i++) {
			if (!INDEXES.Contains (i)) {
				AddIndexesToOpen (new List<int> (){ i });
			}
		}
	}
}
