using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Downloads the score page and shows its first table as text, one row per line.
/// </summary>
public class getUsersScoresScript : MonoBehaviour
{
    Text txt;
    void Start()
    {
        txt = GetComponent<Text>();
        txt.text = "Sbírám data z internetu...";
        string url = "http://scores.example/Wasps.php";
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
    }

    private IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            txt.text = formatScores(www);
        }
        else
        {
            txt.text = "Špatné připojení k internetu";
        }
    }

    string formatScores(WWW www)
    {
        string textovaHodnota = www.text; //Data z webu
        // Adding 6 to this index skips "table>", the rest of the opening tag.
        int zacatek = textovaHodnota.IndexOf("table"); //Index prvniho
        if (zacatek < 0)
            return "Špatné připojení k internetu";

        //Jelikos se v PHP pro vyhledávání zavolebné sloupců a jiných věci používá tabulka,a vtomto SASe chci vybrat jenom tabulku se skóre, oddělím jí od ostatních textů.
        string textNaOrezani = textovaHodnota.Substring(zacatek + 6);
        // The cut stops before "table>", and a missing closing tag keeps the rest of the text.
        int konec = textNaOrezani.IndexOf("table>");
        if (konec < 0)
            konec = textNaOrezani.Length;
        string textPoOrezani = textNaOrezani.Substring(0, konec);
        string hotovyText = string.Empty;

        // Each piece ends with the "<" that was before "/tr".
        string[] udaje = textPoOrezani.Split(new string[] { "/tr" }, System.StringSplitOptions.None);
        //Rozdělím data do více textů, které oddělím od sebe když se univerzální navad dávaný řádku - "/tr".
        //Tím mám v jednotlivých textech, všechny údaje o každé straně.

        //Proškrtání te textu a upravení jeho vzhledu
        // Prochazím ho v cyklu a pro kazdy text udelam novou formu textu , kterou pak vratím jako celek
        for (int i = 0; i < udaje.Length; i++)
        {
            string hodnota = string.Empty; //Buffer pro dany sloupec. Ukládají se do něj dané hodnoty.

            // Postupné dělení textu na menší, aby se udělala podoba ala tabulky
            hodnota = udaje[i];
            hodnota = hodnota.Replace("<tr>", string.Empty);
            // Example: "<tr><td>Al</td><td>5</td><" becomes "Al/5/", then "Al/5" after the marker
            // step, then "Al  -  5".
            hodnota = hodnota.Replace("td>", ">");
            hodnota = hodnota.Replace("<", string.Empty);
            hodnota = hodnota.Replace(">", string.Empty);
            // The appended backslash marks the end, so only a trailing "/" is stripped.
            hodnota += "\\";
            hodnota = hodnota.Replace("/\\", string.Empty);
            hodnota = hodnota.Replace("/", "  -  "); //Oddělím od sebe text

            // Every row is prefixed with a newline, so the result starts with an empty line.
            hotovyText = hotovyText + "\n" + hodnota; //Text se oddělem new LInem(/n), aby každý text byl samostatně.
        }

        txt.text = hotovyText;
        return hotovyText;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("menu_scene");
        }
    }
}
