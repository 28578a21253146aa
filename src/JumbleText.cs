using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class JumbleText : MonoBehaviour
{
    public AnimationCurve curve;
    Text text;
    StringBuilder stringBuilder;

    char[] charList;

    [TextArea(1, 20)]
    public string mainContent = string.Empty;

    //List to store all words on which jumble needed
    public List<string> selectedWords = new List<string>();
    public bool scrambleAllWords = true;

    List<string> oldWords = new List<string>();
    List<string> editedWords = new List<string>();
  

    // Use this for initialization
    void Start()
    {       
        text = GetComponent<Text>();
        stringBuilder = new StringBuilder(mainContent);

        if (scrambleAllWords)
        {
            selectedWords.Clear();
            string[] words = mainContent.Split(new string[] { "\n", "\r\n", " " }, System.StringSplitOptions.RemoveEmptyEntries);

            foreach (string word in words)
            {
                if (selectedWords.Contains(word) == false)
                {
                    selectedWords.Add(word);
                }
            }
        }

        foreach (string word in selectedWords)
        {
            oldWords.Add(word);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Scramble();
        }
    }

    void Scramble()
    {
        StartCoroutine(wordScramble());
    }

    void ShuffleLetters(float revealedLength)
    {
        editedWords.Clear();

        foreach (string word in selectedWords)
        {
            //words the reveal has already reached are kept as they are
            if (mainContent.IndexOf(word) < revealedLength)
            {
                editedWords.Add(word);
                continue;
            }

            //lets scramble randomly
            int length = word.Length;
            charList = word.ToCharArray();

            for (int i = length - 1; i > 0; i--)
            {
                int randomIndex = Random.Range(0, i);

                //swap
                char temp = charList[i];
                charList[i] = charList[randomIndex];
                charList[randomIndex] = temp;
            }

            editedWords.Add(new string(charList));

        }

        for (int i = 0; i < oldWords.Count; i++)
        {
            //Put the edited word where the word stands whole in the main content, not inside a longer word or in another word's letters
            foreach (Match match in Regex.Matches(mainContent, "(?<!\\w)" + Regex.Escape(selectedWords[i]) + "(?!\\w)"))
            {
                stringBuilder.Remove(match.Index, match.Length).Insert(match.Index, editedWords[i]);
            }

            //Keep the current scrambled word.
            oldWords[i] = editedWords[i];
        }

        //Restore the original characters over the last stretch of the revealed text
        for (int j = Mathf.Max(0, (Mathf.FloorToInt(revealedLength - 20))); j < revealedLength; j++)
        {
            stringBuilder[j] = mainContent[j];
        }


        text.text = stringBuilder.ToString();
    }

    IEnumerator wordScramble()
    {
		float i = 0.0f;

		while (i < 1.0f) {
            i += Time.deltaTime * 0.1f;
            ShuffleLetters(Mathf.Min(i, 1.0f) * mainContent.Length);
            yield return new WaitForSeconds(0.1f);
        }
	}
}
