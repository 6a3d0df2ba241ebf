/*
 * A Demo subclass adding no members of its own.
 */
using UnityEngine;

public class Demo_08_14_Controller : Demo
{
}
