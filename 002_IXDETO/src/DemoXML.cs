/*
 * Builds Demo's stage list from an XML TextAsset, parsing it lazily on the first GetStages call.
 * Each Stage element under the root Stages element becomes a Stage, and every stage takes its
 * header from the current scene description's name.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using System;

public class DemoXML : Demo
{
    public TextAsset xml;

    private const string STAGES = "Stages";
    private const string STAGE = "Stage";
    private const string STAGE_NAME = "stageName";
    private const string HEADER_NAME = "headerName";
    private const string FSM_GAME_OBJECT_NAME = "fsmGameObjectName";
    private const string FSM_NAME = "fsmName";
    private const string EVENT_NAME = "eventName";
    private const string EXECUTE_TIME = "executeTime";
    List<Demo.Stage> stages;

    protected override List<Demo.Stage> GetStages()
    {
        // stages stays null when xml is unset, has no Stages root or has no Stage children, so
        // parsing is tried again on every call in those cases.
        if (stages == null)
        {
            ParseStageFromXML();
        }
        return stages;
    }

    private void ParseStageFromXML()
    {
        if (xml != null)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml.text);
            var stagesNode = document.SelectSingleNode(STAGES);
            if (stagesNode != null)
            {
                XmlNodeList stageNodes = stagesNode.SelectNodes(STAGE);
                if (stageNodes.Count > 0)
                {
                    stages = new List<Stage>();
                    foreach (XmlNode stage in stageNodes)
                    {
                        // A missing stageName attribute gives an empty name. eventName, by
                        // contrast, is read directly from its attribute with no fallback.
                        var name = stage.Attributes[STAGE_NAME] != null ? stage.Attributes[STAGE_NAME].Value : String.Empty;
                        var headerName = GetDemoNameBySceneName();
                        var eventName = stage.Attributes[EVENT_NAME].Value;
                        stages.Add(new Stage
                        {
                            headerName = headerName,
                            eventName = eventName,
                            stageName = name
                        });
                    }
                }
            }
        }
    }

    private string desc;

    /// <summary>
    /// Caches the scene description name after the first read, so all stages from one parse share
    /// the same header.
    /// </summary>
    private string GetDemoNameBySceneName()
    {
        if (desc == null)
        {
            desc = ScenesDescriptions.Current.Name;
        }
        return desc;
    }

    void Awake()
    {
        var fsm = GetComponent<PlayMakerFSM>();
        if (fsm != null)
        {
        }
    }
}
