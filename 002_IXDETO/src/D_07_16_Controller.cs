/*
 * Demo subclass that only holds an ObjectSwitcher reference assigned in the inspector.
 */
using UnityEngine;

public class D_07_16_Controller : Demo
{
    public ObjectSwitcher switcher;
}
