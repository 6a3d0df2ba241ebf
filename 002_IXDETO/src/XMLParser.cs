/*
 * Declares a static entry point that takes a lab work id and returns nothing.
 */
using UnityEngine;

public class XMLParser  {
    public static void getLabWorkById(string id) {

    }
}
