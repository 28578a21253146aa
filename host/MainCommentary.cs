// The developer commentary in the house: bubbles that face the camera and play their commentary when used.
using UnityEngine;

static partial class Scenes
{
    static void MainCommentary()
    {
        Vector3[] places = { new Vector3(-60, 6.3f, 34), new Vector3(-48, 6.3f, 30), new Vector3(-40, 6.3f, 40) };
        for (int i = 0; i < places.Length; i++)
        {
            GameObject go = Build.Obj("CommentaryBubble" + (i + 1), developerCommentary).At(places[i].x, places[i].y, places[i].z);
            go.Add<SpriteRenderer>();
            go.Add<AudioSource>().clip = (AudioClip)Build.Blank(typeof(AudioClip), "commentary" + (i + 1));
            go.Box(0.5f, 0.5f, 0.5f, false);
            go.Add<CommentaryBubble>().hoverUIIndex = 90;
        }
    }
}
