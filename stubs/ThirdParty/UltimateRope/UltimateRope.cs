// Stand-in for the Ultimate Rope Editor rope (UltimateRope), which can't be had here: a straight rope whose link objects lie evenly between its start and its end node; no rope physics.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UltimateRope : MonoBehaviour
{
    public enum ERopeExtensionMode
    {
        LinearExtensionIncrement
    }

    [Serializable]
    public class RopeNode
    {
        // The object the rope ends at.
        public GameObject goNode;
        public float fLength;
        public int nNumLinks;
        // One joint per link object, in order from the rope's start to its end.
        public ConfigurableJoint[] linkJoints = new ConfigurableJoint[0];
    }

    public GameObject RopeStart;
    public List<RopeNode> RopeNodes = new List<RopeNode>();
    // How far the rope may be let out beyond its length.
    public float ExtensibleLength;
    public float m_fCurrentExtension;

    void Start()
    {
        if (RopeNodes.Count > 0 && RopeNodes[0].linkJoints.Length == 0)
        {
            Regenerate(false);
        }
    }

    // Throws the old links away and lays fresh ones from RopeStart to each node in turn.
    public void Regenerate(bool resetNonRuntimeData)
    {
        DeleteRope(false, true);
        if (RopeStart == null)
        {
            return;
        }
        Transform from = RopeStart.transform;
        foreach (RopeNode node in RopeNodes)
        {
            if (node.goNode == null)
            {
                return;
            }
            int count = LinkCount(node);
            Vector3 a = from.position;
            Vector3 b = node.goNode.transform.position;
            node.linkJoints = new ConfigurableJoint[count];
            for (int i = 0; i < count; i++)
            {
                var link = new GameObject(name + " link " + i);
                link.transform.SetParent(transform, true);
                link.transform.position = Vector3.Lerp(a, b, (i + 0.5f) / count);
                link.transform.rotation = b != a ? Quaternion.LookRotation(b - a) : Quaternion.identity;
                node.linkJoints[i] = link.AddComponent<ConfigurableJoint>();
            }
            from = node.goNode.transform;
        }
    }

    // Rope let out adds links in proportion to the length it adds.
    int LinkCount(RopeNode node)
    {
        if (node.fLength > 0f && m_fCurrentExtension > 0f)
        {
            return Mathf.CeilToInt(node.nNumLinks * (node.fLength + m_fCurrentExtension) / node.fLength);
        }
        return node.nNumLinks;
    }

    // Destroys the link objects (at once when destroyImmediate); the start and the nodes stay.
    public void DeleteRope(bool resetNonRuntimeData, bool destroyImmediate)
    {
        foreach (RopeNode node in RopeNodes)
        {
            foreach (ConfigurableJoint joint in node.linkJoints)
            {
                if (joint == null)
                {
                    continue;
                }
                if (destroyImmediate)
                {
                    DestroyImmediate(joint.gameObject);
                }
                else
                {
                    Destroy(joint.gameObject);
                }
            }
            node.linkJoints = new ConfigurableJoint[0];
        }
    }

    // LinearExtensionIncrement lets out (or, when negative, takes in) that much rope, within 0..ExtensibleLength.
    public void ExtendRope(ERopeExtensionMode mode, float amount)
    {
        int before = RopeNodes.Count > 0 ? LinkCount(RopeNodes[0]) : 0;
        m_fCurrentExtension = Mathf.Clamp(m_fCurrentExtension + amount, 0f, ExtensibleLength);
        if (RopeNodes.Count > 0 && LinkCount(RopeNodes[0]) != before)
        {
            Regenerate(false);
        }
    }
}
