/*
 * Shows the photo at the given list index and records that index through SaveManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuPhotos : MonoBehaviour
{
    public List<GameObject> photos = new List<GameObject>();

    public void ShowPhoto(int photo)
    {
        photos[photo].SetActive(true);

        SaveManager.Save_MenuPhotos(photo);
    }
}
