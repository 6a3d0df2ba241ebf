/*
 * Plain data record for one lab work: its description, scene name and id.
 */
using UnityEngine;

public class LabWork {

	public string description;
	public string scene_name;
	public string id;
}
