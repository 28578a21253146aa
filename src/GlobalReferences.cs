/*
 * Static settings shared across scenes. numberOfLanguages stays 1 until GlobalReferencesSceneSetup
 * counts the language file's lines.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GlobalReferences {
    public static bool demo = false;
    public static bool inFlashback = false;
    public static int language = 1;

    public static int numberOfLanguages = 1;
    public static List<string> languageNames = new List<string>();

    public static bool developerCommentaryEnabled = false;
}
