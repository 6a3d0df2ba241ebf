/*
 * Base for a settings window page. Init registers the controller with the SettingsWindowBehaviour
 * among its parents, and rows register through AddRow. Apply applies every row in the order added.
 * Subclasses extend Apply to push their own settings afterward.
 */
using System.Collections.Generic;
using IXDETO.ThreeGenUI.SettingsWindow.Rows;
using UnityEngine;
using UnityEngine.UI;

namespace IXDETO.ThreeGenUI.SettingsWindow
{

    public class ContentController : MonoBehaviour
    {

        private List<ContentWindowRow> contentRows = new List<ContentWindowRow>();

        public void AddRow(ContentWindowRow row)
        {
            contentRows.Add(row);
        }


        public virtual void Apply()
        {
            foreach (ContentWindowRow row in contentRows)
            {
                row.Apply();
            }
        }

        public virtual void Init()
        {
            GetComponentInParent<SettingsWindowBehaviour>().AddContentController(this);

        }

        protected virtual void Awake () {
		 
	    }
	
	
    }
}
