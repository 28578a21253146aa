/*
 * On Awake, counts every line of the language CSV in streaming assets, including blank or header
 * lines, and stores the count in GlobalReferences.numberOfLanguages.
 */
using UnityEngine;
using System.IO;

public class GlobalReferencesSceneSetup : MonoBehaviour {

    private void Awake() {

        string line = string.Empty;
        StreamReader sr = new StreamReader(Path.Combine(Application.streamingAssetsPath, "BIF-Menu - Language.csv"));
        int count = 0;
        while((line = sr.ReadLine()) != null) {
            count++;
        }
        sr.Close();

        GlobalReferences.numberOfLanguages = count;
    }
}
