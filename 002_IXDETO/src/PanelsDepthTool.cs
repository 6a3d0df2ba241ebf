/*
 * On Start, reads panels_depths.xml from streaming assets and sets the depth of each child
 * UIPanel, inactive ones included, whose game object name matches a Panel entry's gameObjectName.
 */
using System.Linq;
using System.Xml;
using UnityEngine;

public class PanelsDepthTool : MonoBehaviour {
	// Use this for initialization
	void Start() {
		// ToDictionary throws if two panels share a name.
		var panelSettings = this.GetComponentsInChildren<UIPanel>(true).ToDictionary(x => x.gameObject.name, x => x);

		XmlDocument doc = new XmlDocument();
        doc.LoadXml(OtherUtils.GetStringFromStreamingAssets("UDF/XML/panels_depths.xml"));
		XmlNodeList nodes = doc.SelectNodes("//Panel");
		foreach(XmlNode n in nodes) {
			int depth = 0;
			// An unparsable depth leaves 0.
			int.TryParse(n.Attributes["depth"].Value, out depth);
			var buff = new PanelInfo {
							gameObjectName = n.Attributes["gameObjectName"].Value,
							depth = depth
						};

			if(panelSettings.ContainsKey(buff.gameObjectName)) {
				panelSettings[buff.gameObjectName].depth = buff.depth;
			}
		}
	}

	struct PanelInfo {
		public string gameObjectName;
		public int depth;
	}
}
