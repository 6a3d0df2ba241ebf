/*
 * Models a table as XML-backed data: a TableModel holds a TableInfo (coordinates and buttons) and
 * Rows, and each Row holds cells derived from ModelItemParent, which carry grid indices i and j
 * and a background colour. Every type writes itself with CreateXMLElement and is rebuilt by a
 * static LoadFromXml, so loading walks from TableModel to Row to each cell kind to Value<T>.
 * Value<T> is the leaf holding an id, an element name and a typed value parsed from element text.
 * Cells can be cloned, optionally at new indices.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace NewModelData {
	/// <summary>
	/// Cell that offers a set of string values: an initial one, a standard one and wrong ones, plus
	/// auto-check flags and a colour for errors. Only the three value fields carry SerializeField,
	/// so Unity's serializer keeps those, while the flags and error colour persist through the
	/// constructor and XML.
	/// </summary>
	[System.Serializable]
	public class List : ModelItemParent {
		[SerializeField]
		private Value<string> initValue;
		[SerializeField]
		private Value<string> standartValue;
		[SerializeField]
		private List<Value<string>> wrongValues;

		private bool autoCheck;
		private bool autoCheckBackgroundChange;
		private string errorBackgroundColor;

		/// <summary>
		/// Stores the given references as they are; the wrong-values list is shared with the
		/// caller, not copied.
		/// </summary>
		public List(int _i, int _j, string _backgroundColor, Value<string> _initValue, Value<string> _standartValue, List<Value<string>> _wrongValues, string _errorBackgroundColor, bool _autoCheck, bool _autoCheckBackgroundChange) : base(_i, _j, _backgroundColor) {
			this.initValue = _initValue;
			this.standartValue = _standartValue;
			this.wrongValues = _wrongValues;
			this.errorBackgroundColor = _errorBackgroundColor;
			this.autoCheck = _autoCheck;
			this.autoCheckBackgroundChange = _autoCheckBackgroundChange;
		}

		public Value<string> InitValue {
			get {
				return this.initValue;
			}

			set {
				this.initValue = value;
			}
		}

		public Value<string> StandartValue {
			get {
				return this.standartValue;
			}

			set {
				this.standartValue = value;
			}
		}

		public List<Value<string>> WrongValues {
			get {
				return this.wrongValues;
			}

			set {
				this.wrongValues = value;
			}
		}

		public bool AutoCheck {
			get {
				return this.autoCheck;
			}
			set {
				this.autoCheck = value;
			}
		}

		public bool AutoCheckBackgroundChange {
			get {
				return this.autoCheckBackgroundChange;
			}
			set {
				this.autoCheckBackgroundChange = value;
			}
		}

		public string ErrorBackgroundColor {
			get {
				return this.errorBackgroundColor;
			}
			set {
				this.errorBackgroundColor = value;
			}
		}

		/// <summary>
		/// Writes indices, colours and flags as attributes, with bools as True or False from
		/// ToString, then InitValue, StandartValue and one WrongValue child per entry, in that
		/// order.
		/// </summary>
		public override XmlElement CreateXMLElement(XmlDocument doc) {
			XmlElement listElement = doc.CreateElement("List");
			listElement.SetAttribute("i", this.I.ToString());
			listElement.SetAttribute("j", this.J.ToString());
			listElement.SetAttribute("backgroundColor", this.BackgroundColor);
			listElement.SetAttribute("errorBackgroundColor", this.ErrorBackgroundColor);
			listElement.SetAttribute("autoCheck", this.AutoCheck.ToString());
			listElement.SetAttribute("autoCheckBackgroundChange", this.AutoCheckBackgroundChange.ToString());

			XmlElement initValueElement = doc.CreateElement("InitValue");
			initValueElement.SetAttribute("id", this.InitValue.ID);
			initValueElement.InnerText = this.InitValue.mValue;
			listElement.AppendChild(initValueElement);

			XmlElement standartValueElement = doc.CreateElement("StandartValue");
			standartValueElement.SetAttribute("id", this.StandartValue.ID);
			standartValueElement.InnerText = this.StandartValue.mValue;
			listElement.AppendChild(standartValueElement);

			foreach(Value<string> v in wrongValues) {
				XmlElement wrongValueElement = doc.CreateElement("WrongValue");
				wrongValueElement.SetAttribute("id", v.ID);
				wrongValueElement.InnerText = v.mValue;
				listElement.AppendChild(wrongValueElement);
			}

			return listElement;
		}

		/// <summary>
		/// Each attribute is read through the indexer, which gives null for a missing one, so a
		/// missing i, j, colour or flag attribute ends in a NullReferenceException; an unparsable i
		/// or j makes int.Parse throw.
		/// </summary>
		public static List LoadFromXml(XmlNode listNode) {
			int i, j;
			string backgroundColor;
			Value<string> initValue;
			Value<string> standartValue;
			List<Value<string>> wrongValues = new List<Value<string>>();
			string errorBackgroundColor;
			bool autoCheck = false;
			bool autoCheckBackgroundChange = false;

			i = int.Parse(listNode.Attributes["i"].Value);
			j = int.Parse(listNode.Attributes["j"].Value);
			backgroundColor = listNode.Attributes["backgroundColor"].Value;
			errorBackgroundColor = listNode.Attributes["errorBackgroundColor"].Value;

			// bool.TryParse ignores case, so the True or False text written by CreateXMLElement
			// reads back; any other text leaves the flag false.
			bool autoCheck_;
			if(bool.TryParse(listNode.Attributes["autoCheck"].Value, out autoCheck_)) {
				autoCheck = autoCheck_;
			}

			bool autoCheckBackgroundChange_;
			if(bool.TryParse(listNode.Attributes["autoCheckBackgroundChange"].Value, out autoCheckBackgroundChange_)) {
				autoCheckBackgroundChange = autoCheckBackgroundChange_;
			}

			// SelectSingleNode returns the first matching child; element names are passed to Value
			// so each loaded Value keeps the name it was read under.
			XmlNode initValueNode = listNode.SelectSingleNode("InitValue");
			initValue = Value<string>.LoadFromXml<string>(initValueNode, "InitValue");

			XmlNode standartValueNode = listNode.SelectSingleNode("StandartValue");
			standartValue = Value<string>.LoadFromXml<string>(standartValueNode, "StandartValue");

			XmlNodeList wrongValuesNodes = listNode.SelectNodes("WrongValue");
			foreach(XmlNode wrongValueNode in wrongValuesNodes) {
				Value<string> wrongValue = Value<string>.LoadFromXml<string>(wrongValueNode, "WrongValue");
				wrongValues.Add(wrongValue);
			}

			return new List(i, j, backgroundColor, initValue, standartValue, wrongValues, errorBackgroundColor, autoCheck, autoCheckBackgroundChange);
		}

		public override ModelItemParent CreateClone() {
			return CreateClone(this.I, this.J);
		}

		/// <summary>
		/// The clone shares the Value objects and the wrong-values list with this cell, so editing
		/// a value through one shows in the other; only the indices can differ.
		/// </summary>
		public override ModelItemParent CreateClone(int i, int j) {
			return new List(i, j, this.backgroundColor, this.InitValue, this.StandartValue, this.WrongValues, this.ErrorBackgroundColor, this.AutoCheck, this.AutoCheckBackgroundChange);
		}
	}

	/// <summary>
	/// Base for every cell: i and j place it in the grid, and Row sorts its cells by j.
	/// </summary>
	[System.Serializable]
	public abstract class ModelItemParent : IXMLElement {
		protected int i;
		protected int j;
		protected string backgroundColor;

		public abstract XmlElement CreateXMLElement(XmlDocument doc);
		public abstract ModelItemParent CreateClone();
		public abstract ModelItemParent CreateClone(int i, int j);

		public ModelItemParent(int _i, int _j, string _backgroundColor) {
			this.i = _i;
			this.j = _j;
			this.backgroundColor = _backgroundColor;
		}

		public int I {
			get {
				return this.i;
			}
			set {
				this.i = value;
			}
		}

		public int J {
			get {
				return this.j;
			}
			set {
				this.j = value;
			}
		}

		public string BackgroundColor {
			get {
				return backgroundColor;
			}
			set {
				backgroundColor = value;
			}
		}
	}

	/// <summary>
	/// One table row: an id and its cells, ordered by j after loading.
	/// </summary>
	[System.Serializable]
	public class Row : IXMLElement {
		[SerializeField]
		private int id;

		[SerializeField]
		private List<ModelItemParent> items;

		public Row(int _id, List<ModelItemParent> _items) {
			this.id = _id;
			this.items = _items;
		}	

		public int ID {
			get {
				return id;
			}

			set {
				id = value;
			}
		}

		public List<ModelItemParent> ITEMS {
			get {
				return items;
			}

			set {
				items = value;
			}
		}

		/// <summary>
		/// Cells are written in list order, each by its own CreateXMLElement.
		/// </summary>
		public XmlElement CreateXMLElement(XmlDocument doc) {
			XmlElement rowElement = doc.CreateElement("Row");
			rowElement.SetAttribute("id", id.ToString());
			foreach(ModelItemParent item in items) {
				rowElement.AppendChild(item.CreateXMLElement(doc));
			}

			return rowElement;
		}	

		/// <summary>
		/// Collects children by kind in a fixed order (Void, Label, Input, Button, DropList, List)
		/// and then sorts by j, so document order does not decide cell order: a Void at j 3 and a
		/// Label at j 1 come out Label then Void. List.Sort is not stable, so cells sharing a j may
		/// come out in any order.
		/// </summary>
		public static Row LoadFromXml(XmlNode rowNode) {
			int id = int.Parse(rowNode.Attributes.GetNamedItem("id").Value);
			List<ModelItemParent> items = new List<ModelItemParent>();
			items.AddRange(ParseVoids(rowNode.SelectNodes("Void")).ToArray());
			items.AddRange(ParseLabels(rowNode.SelectNodes("Label")).ToArray());
			items.AddRange(ParseInputs(rowNode.SelectNodes("Input")).ToArray());
			items.AddRange(ParseButtons(rowNode.SelectNodes("Button")).ToArray());
			items.AddRange(ParseDropLists(rowNode.SelectNodes("DropList")).ToArray());
			items.AddRange(ParseLists(rowNode.SelectNodes("List")).ToArray());

			items.Sort(new ItemComparer());

			return new Row(id, items);
		}

		/// <summary>
		/// Compares j only; i plays no part in ordering.
		/// </summary>
		private class ItemComparer : IComparer<ModelItemParent> {
			public int Compare(ModelItemParent a, ModelItemParent b) {
				if(a.J > b.J)
					return 1;
				if(a.J < b.J)
					return -1;
				else
					return 0;
			}
		}

		private static List<Void> ParseVoids(XmlNodeList voidNodeList) {
			List<Void> list = new List<Void>();
			foreach(XmlNode voidNode in voidNodeList) {
				list.Add(Void.LoadFromXml(voidNode));
			}
			return list;
		}

		private static List<Label> ParseLabels(XmlNodeList labelNodeList) {
			List<Label> list = new List<Label>();
			foreach(XmlNode labelNode in labelNodeList) {
				list.Add(Label.LoadFromXml(labelNode));
			}
			return list;
		}

		private static List<Button> ParseButtons(XmlNodeList buttonNodeList) {
			List<Button> list = new List<Button>();
			foreach(XmlNode buttonNode in buttonNodeList) {
				list.Add(Button.LoadFromXml(buttonNode));
			}
			return list;
		}

		/// <summary>
		/// Every Input element is loaded as Input&lt;string&gt;; drop lists below likewise use
		/// DropList&lt;string&gt;.
		/// </summary>
		private static List<ModelItemParent> ParseInputs(XmlNodeList inputNodeList) {
			List<ModelItemParent> list = new List<ModelItemParent>();
			foreach(XmlNode inputNode in inputNodeList) {
				list.Add(Input<string>.LoadFromXml(inputNode));
			}
			return list;
		}

		private static List<ModelItemParent> ParseLists(XmlNodeList listsNodeList) {
			List<ModelItemParent> list = new List<ModelItemParent>();
			foreach(XmlNode listNode in listsNodeList) {
				list.Add(List.LoadFromXml(listNode));
			}
			return list;
		}

		private static List<ModelItemParent> ParseDropLists(XmlNodeList dropListNodeList) {
			List<ModelItemParent> list = new List<ModelItemParent>();
			foreach(XmlNode dropListNode in dropListNodeList) {
				list.Add(DropList<string>.LoadFromXml(dropListNode));
			}
			return list;
		}
	}

	/// <summary>
	/// Table-level data: its Coordinates and a list of Buttons.
	/// </summary>
	public class TableInfo : IXMLElement {
		private Coordinates tableCoordinates;
		private List<Button> buttons;

		public TableInfo(Coordinates _tableCoordinates, List<Button> _buttons) {
			this.tableCoordinates = _tableCoordinates;
			this.buttons = _buttons;
		}

		public Coordinates TableCoordinates {
			get {
				return tableCoordinates;
			}

			set {
				tableCoordinates = value;
			}
		}

		public List<Button> Buttons {
			get {
				return buttons;
			}

			set {
				buttons = value;
			}
		}

		/// <summary>
		/// Coordinates is written first, then each button.
		/// </summary>
		public XmlElement CreateXMLElement(XmlDocument doc) {
			XmlElement tableInfoElement = doc.CreateElement("TableInfo");
			tableInfoElement.AppendChild(tableCoordinates.CreateXMLElement(doc));
			foreach(Button b in buttons) {
				tableInfoElement.AppendChild(b.CreateXMLElement(doc));
			}
			return tableInfoElement;
		}

		/// <summary>
		/// Reads the first Coordinates child and every Button child; other children are ignored.
		/// </summary>
		public static TableInfo LoadFromXml(XmlNode tableInfoNode) {
			XmlNode coordinatesNode = tableInfoNode.SelectSingleNode("Coordinates");
			XmlNodeList buttonsNodes = tableInfoNode.SelectNodes("Button");

			Coordinates coordinates = Coordinates.LoadFromXml(coordinatesNode);
			List<Button> buttons = new List<Button>();
			foreach(XmlNode buttonNode in buttonsNodes) {
				buttons.Add(Button.LoadFromXml(buttonNode));
			}
			return new TableInfo(coordinates, buttons);
		}
	}

	[System.Serializable]
	public class TableModel : IXMLElement {
		[SerializeField]
		private List<Row> rows;
		[SerializeField]
		private TableInfo info;

		public TableModel(List<Row> _rows, TableInfo _info) {
			this.rows = _rows;
			this.info = _info;
		}

		public List<Row> ROWS {
			get {
				return rows;
			}

			set {
				rows = value;
			}
		}

		public TableInfo Info {
			get {
				return info;
			}

			set {
				info = value;
			}
		}

		/// <summary>
		/// Writes TableInfo before the rows; LoadFromXml finds both by element name, so this order
		/// is not required for reading.
		/// </summary>
		public XmlElement CreateXMLElement(XmlDocument doc) {
			XmlElement tableElement = doc.CreateElement("TableModel");
			tableElement.AppendChild(info.CreateXMLElement(doc));
			foreach(Row r in rows) {
				tableElement.AppendChild(r.CreateXMLElement(doc));
			}

			return tableElement;
		}

		public static TableModel LoadFromXml(XmlNode tableNode) {
			XmlNodeList rowNodes = tableNode.SelectNodes("Row");
			List<Row> rows = new List<Row>();
			foreach(XmlNode rowNode in rowNodes) {
				rows.Add(Row.LoadFromXml(rowNode));
			}

			XmlNode tableInfoNode = tableNode.SelectSingleNode("TableInfo");
			TableInfo info = TableInfo.LoadFromXml(tableInfoNode);

			return new TableModel(rows, info);
		}
	}
   
	/// <summary>
	/// Typed leaf value with an id and the element name it is written under; its parsing code
	/// handles int, float and string.
	/// </summary>
	[System.Serializable]
	public class Value<T> : IXMLElement {
		[SerializeField]
		private T mvalue;

		[SerializeField]
		private string id;

		[SerializeField]
		private string name;

		public Value(string _id, string _name, T _mvalue) {
			this.id = _id;
			this.mvalue = _mvalue;
			this.name = _name;
		}

		public T mValue {
			get {
				return this.mvalue;
			}

			set {
				this.mvalue = value;
			}
		}

		public string ID {
			get {
				return this.id;
			}

			set {
				this.id = value;
			}
		}

		public string Name {
			get {
				return this.name;
			}

			set {
				this.name = value;
			}
		}

		/// <summary>
		/// The value's ToString becomes the element text, and id is the only attribute.
		/// </summary>
		public XmlElement CreateXMLElement(XmlDocument doc) {
			XmlElement element = doc.CreateElement(name);
			element.SetAttribute("id", id);
			element.InnerText = mValue.ToString();
			return element;
		}

		/// <summary>
		/// Takes the text of the first child node, falling back to "0" for int or float and to an
		/// empty string otherwise. It then finds a static Parse(string) for int and float, or
		/// Copy(string) for other types, by reflection and invokes it; the Invoke target is ignored
		/// for static methods. For V = int, &lt;InitValue id="a"&gt;12&lt;/InitValue&gt; yields 12.
		/// A type with neither method leaves GetMethod returning null, and the call throws.
		/// </summary>
		public static Value<V> LoadFromXml<V>(XmlNode valueNode, string valueName) {
			V mValue;
			string val;
			if(valueNode.ChildNodes[0] != null)
				val = valueNode.ChildNodes[0].InnerText;
			else if(typeof(V) == typeof(int) || typeof(V) == typeof(float))
				val = "0";
			else
				val = string.Empty;

			if(typeof(V) == typeof(int) || typeof(V) == typeof(float)) {
				System.Reflection.MethodInfo method = typeof(V).GetMethod("Parse", new[] { typeof(string) });
				mValue = (V)method.Invoke(string.Empty, new object[] { val });
			} else {
				System.Reflection.MethodInfo method = typeof(V).GetMethod("Copy", new[] { typeof(string) });
				mValue = (V)method.Invoke(string.Empty, new object[] { val });
			}

			// A missing id attribute makes GetNamedItem return null and this line throw.
			string id = valueNode.Attributes.GetNamedItem("id").Value;
			return new Value<V>(id, valueName, mValue);
		}

		/// <summary>
		/// Parses text into the current type: int and float use TryParse and fall back to 0 with a
		/// warning, so "abc" for an int value logs and stores 0. Strings are stored as given, and
		/// any other T leaves the value unchanged.
		/// </summary>
		public void SetMValueFromString(string source) {
			if(typeof(T) == typeof(int)) {
				int buff;
				if(int.TryParse(source, out buff)) {
					this.mValue = (T)System.Convert.ChangeType(buff, typeof(T));
				} else {
					Debug.LogWarning(string.Format("Value = {0} is not {1}", source, typeof(int)));
					this.mValue = (T)System.Convert.ChangeType(0, typeof(T));
				}
			} else if(typeof(T) == typeof(float)) {
				float buff;
				if(float.TryParse(source, out buff)) {
					this.mValue = (T)System.Convert.ChangeType(buff, typeof(T));
				} else {
					Debug.LogWarning(string.Format("Value = {0} is not {1}", source, typeof(float)));
					this.mValue = (T)System.Convert.ChangeType(0f, typeof(T));
				}
			} else if(typeof(T) == typeof(string)) {
				this.mValue = (T)System.Convert.ChangeType(source, typeof(T));
			}
		}
	}

	/// <summary>
	/// Empty cell that carries only its position and background colour.
	/// </summary>
	public class Void : ModelItemParent {
		public static string DEFAULT_BACKGROUND_COLOR = "Red";

		public Void(int _i, int _j, string _backgroundColor) : base(_i, _j, _backgroundColor) {
		}

		public override XmlElement CreateXMLElement(XmlDocument doc) {
			XmlElement voidElement = doc.CreateElement("Void");
			voidElement.SetAttribute("i", I.ToString());
			voidElement.SetAttribute("j", J.ToString());
			voidElement.SetAttribute("backgroundColor", this.BackgroundColor);
			return voidElement;
		}

		/// <summary>
		/// Missing i, j or backgroundColor attributes make GetNamedItem return null and the read
		/// throw.
		/// </summary>
		public static Void LoadFromXml(XmlNode voidNode) {
			int i, j;
			string backgroundColor;
			XmlAttributeCollection attributeCollection = voidNode.Attributes;
			i = int.Parse(attributeCollection.GetNamedItem("i").Value);
			j = int.Parse(attributeCollection.GetNamedItem("j").Value);
			backgroundColor = attributeCollection.GetNamedItem("backgroundColor").Value;

			return new Void(i, j, backgroundColor);
		}

		public override ModelItemParent CreateClone() {
			return CreateClone(this.I, this.J);
		}

		public override ModelItemParent CreateClone(int _i, int _j) {
			return new Void(_i, _j, this.BackgroundColor);
		}
	}
}
