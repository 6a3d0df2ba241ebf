/*
 * Base cell component. Each frame it polls for a change of size, which sets the back sprite
 * height, and of formula text, which resubscribes and recalculates the cell. A formula refers to
 * cells as {row,column}. FormulaConvert replaces each reference with that cell's number and can
 * subscribe to those cells' valueChange, so the value is recalculated whenever one of them
 * changes. The owning Table is found by walking four parents up. GetValue and SetValue return
 * empty and false at this level.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

public class TableComponentParent : MonoBehaviour {
	public interface TableCell{
		NewModelData.ModelItemParent GetModelItemParent();
	}
	public enum SIZE{
		Single = 1, Double = 2, Triple = 3
	}
	public string formula = string.Empty;
	private string oldFormula = string.Empty;

	/// <summary>
	/// Matches references such as {3,2}. Either number may be missing, as in {,2}.
	/// </summary>
	private const string CELL_PATTERN = @"\{[0-9]*,[0-9]*\}";

	public Action valueChange = delegate() { };
	public SIZE size = SIZE.Single;
	private SIZE sizeChange = SIZE.Single;

	public const int STANDART_HEIGHT = 30;
	public const int STANDART_WIDTH = 120;
	public const int STANDART_HEIGHT_2X = 45;
	public const int STANDART_HEIGHT_3X = 60;

	private Action subscribeValueChange;
	private List<TableComponentParent> subscribedCells;

	public UIWidget widget;
	public UISprite back;

	public interface Checkable{
		bool Check(bool withColorChange);
		void RevertToRightValue();
		bool SetRightValue(string mValue);
	}

	void Start(){
		CustomStart ();
	}

	void Update(){
		CustomUpdate ();
	}
	protected virtual void CustomUpdate(){
		if (sizeChange != size) {
			sizeChange = size;
			SizeChange ();
		}
		if (oldFormula != formula) {
			FormulaChange ();
			oldFormula = formula;
		}
	}

	/// <summary>
	/// Converts with withChange true only to resubscribe, then calculates in a separate conversion.
	/// </summary>
	private void FormulaChange(){
		string tmp;
		FormulaConvert (out tmp, true);
		CalculateNewValueByFormula ();
	}

	private bool FormulaConvert(out string convertedFormula, bool withChange){
		Regex regex = new Regex (CELL_PATTERN);
		if (regex.IsMatch (formula)) {
			List<TableComponentParent> cells = new List<TableComponentParent> ();
			MatchCollection matches = regex.Matches (formula);
			int[][] indexes = GetIndexes (matches);
			Table table = GetTable ();
			convertedFormula = formula;

			for (int i = 0; i < indexes.Length; i++) {
				int[] indx = indexes [i];
				string val = table.GetValueFromCellByCoord (indx);
				if (string.IsNullOrEmpty (val)) {
					val = "0";
				}
				// Text that isn't a number reads as 0.
				float tmpVal;
				float.TryParse (val, out tmpVal);
				// Formats with two decimals in the current culture, e.g. 5 becomes 5.00.
				val = tmpVal.ToString ("F");
				// A negative value becomes (0-3) for -3, so the text 2-{0,1} turns into 2-(0-3)
				// rather than 2--3.00.
				if (tmpVal < 0) {
					val = "(0" + tmpVal + ")";
				}
				// Replace swaps every copy of the reference at once, so a repeated reference is
				// fully handled on its first pass.
				convertedFormula = convertedFormula.Replace (matches [i].ToString (), val);
				TableComponentParent cell;
				if (withChange && table.GetCellByCoord (indx, out cell)) {
					cells.Add (cell);
				}
			}
			// Old subscriptions are removed before new ones are added. Both use the delegate
			// instance made in CustomStart, so -= matches the earlier +=.
			if (cells.Count > 0) {
				if (subscribedCells != null) {
					UnSubscribeToFormulaCell (subscribedCells);
				}
				subscribedCells = cells;
				SubscribeToFormulaCell (subscribedCells);
			}

			return true;
		}
		convertedFormula = string.Empty;
		return false;
	}

	private void SubscribeToFormulaCell(List<TableComponentParent> mCells){
		foreach (TableComponentParent cell in mCells) {
			cell.valueChange += subscribeValueChange;
		}
	}

	private void UnSubscribeToFormulaCell(List<TableComponentParent> mCells){
		foreach (TableComponentParent cell in mCells) {
			cell.valueChange -= subscribeValueChange;
		}
	}

	private void SubscribedValueChange(){
		CalculateNewValueByFormula ();
	}
	private int[][] GetIndexes(MatchCollection matchCollect){
		List<int[]> posArr = new List<int[]> ();
		foreach (Match m in matchCollect) {
			string line = m.ToString ();
			// "{3,2}" splits into empty, 3, 2 and empty. Empty pieces fail to parse and are
			// dropped, so {,2} yields only [2], which reads as 0.
			string[] preIndex = line.Split (new char[]{ '{', '}', ',' });
			List<int> indArr = new List<int> ();
			foreach (string be in preIndex) {
				int ind;
				if (int.TryParse (be, out ind))
					indArr.Add (ind);
			}
			posArr.Add (indArr.ToArray());
		}
		return posArr.ToArray ();
	}
	protected virtual void CustomStart(){
		subscribeValueChange = delegate() {
			SubscribedValueChange ();
		};
	}

	public virtual int GetWidth(){
		return widget.width;
	}

	public virtual int GetHeight(){
		return widget.height;
	}

	protected virtual void SizeChange(){
		if (this.size == SIZE.Single) {
			back.height = STANDART_HEIGHT;
		}
		if (this.size == SIZE.Double) {
			back.height = STANDART_HEIGHT_2X;
		}
		if (this.size == SIZE.Triple) {
			back.height = STANDART_HEIGHT_3X;
		}
	}

	public virtual string GetValue(){
		return string.Empty;
	}

	public virtual bool SetValue(string mValue){
		return false;
	}

	protected virtual void ValueChange(){
		valueChange ();
	}
	/// <summary>
	/// Converts without resubscribing, rounds to five decimals and writes the text through
	/// SetValue. Text longer than 10 characters is written in exponent form with six decimals in
	/// invariant culture. The return value is always empty.
	/// </summary>
	protected virtual string CalculateNewValueByFormula(){
		MathFunctions.MathParser parser = new MathFunctions.MathParser ();
		string preCalculatedValue;
		if(FormulaConvert (out preCalculatedValue, false)){
			decimal calculatedValue = parser.Calculate (preCalculatedValue);
			calculatedValue = Math.Round (calculatedValue, 5);
			calculatedValue = calculatedValue.Normalize ();
			if (calculatedValue.ToString ().Length > 10) {
				SetValue (calculatedValue.ToString ("e6", CultureInfo.InvariantCulture));
			} else {
				SetValue (calculatedValue.ToString ());
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The cell must sit four levels below the object holding the Table: cell, row, row container,
	/// center, table object.
	/// </summary>
	private Table GetTable(){
		GameObject row = transform.parent.gameObject;
		GameObject tableContainer = row.transform.parent.gameObject;
		GameObject center = tableContainer.transform.parent.gameObject;
		GameObject SceneView = center.transform.parent.gameObject;
		return SceneView.GetComponent<Table> ();
	}
}
