/*
 * Creates table objects from XML assets and keeps them so that Default can remove them together.
 * Each load instantiates the "GUIPrefabs/Table" prefab from Resources, gives its Table component
 * the XML, places it under TablesPanel and then loads it.
 */
using System.Collections.Generic;
using UnityEngine;


public class TableLoader : MonoBehaviour, GUIManager.IGUIComponent
{
    public UIPanel TablesPanel;

    List<GameObject> allTables = new List<GameObject>();

    private void Start()
    {
    }

    private void Update()
    {

    }

    public GameObject LoadTable(TextAsset xmlSource)
    {
        GameObject newTable = (GameObject)Instantiate(Resources.Load("GUIPrefabs/Table"));
        Table table = newTable.GetComponent<Table>();
        // The XML must be assigned and the object parented before Load runs.
        table.XML = xmlSource;

        OtherUtils.AddObjectToParentWithNormalScale(newTable, TablesPanel.gameObject);

        table.Load();

        allTables.Add(newTable);

        return newTable;
    }



    /// <summary>
    /// Destroys every table loaded so far and forgets them, so the list matches the scene again.
    /// </summary>
    public void Default()
    {
        foreach (var table in allTables)
        {
            Destroy(table);
        }
        allTables.Clear();
    }
}
