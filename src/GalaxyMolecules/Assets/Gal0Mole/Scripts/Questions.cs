/*
 * Runs a quiz for the chapter held in AskisisChapter.askisiChapter. Start splits that chapter's
 * question and answer texts on '/', so entry i of one array pairs with entry i of the other.
 * UpdateText draws a remaining question and records it with its answer; on later calls it first
 * removes the previous pick from both arrays. SubmitButton checks the resultText label against the
 * recorded answer. After qAmount questions it switches panels and calls Finish to fill the result
 * rows and score.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.XR.ARFoundation;

public class Questions : MonoBehaviour
{
    private string[] results;
    public TextAsset qtext1;
    /// <summary>
    /// Static and shrunk by UpdateText as questions are used. Start reloads it from the chosen
    /// TextAsset, so removals from an earlier run do not carry over.
    /// </summary>
    public static string[] questions1;
    public TextAsset qtext2;
    public TextAsset qtext3;
    public TextAsset qtext4;

    public TextAsset atext1;
    public static string[] answers1;
    public TextAsset atext2;
    public TextAsset atext3;
    public TextAsset atext4;
    private int[] usedRNG = new int[]{-1};

    /// <summary>
    /// Questions in the order shown, where index count-1 is the current one. Finish reads index i
    /// for result row i.
    /// </summary>
    private List<string> erwtiseis = new List<string>();
    /// <summary>
    /// Expected answers in the same order. These are keys compared in SubmitButton and later passed
    /// to translate.
    /// </summary>
    private List<string> apantiseis = new List<string>();
    
    [SerializeField] private Text titlos;
    [SerializeField] private Text erwtisi;
    [System.NonSerialized] private string apantisi;
    /// <summary>
    /// Index of the shown question in questions1 and answers1, kept so the next UpdateText can
    /// remove it.
    /// </summary>
    [System.NonSerialized] private int currentRNG;
    private int count;
    private int qAmount;
    [SerializeField] private Button submit;
    [SerializeField] private GameObject panelQ;
    [SerializeField] private GameObject panelR;
    [SerializeField] private Text apotelesmata;
    public ARSession session;
    
    /// <summary>
    /// Shifts later items down one place and then shrinks the array through ref. For example,
    /// removing index 0 from [a, b, c] gives [b, c, c] and then [b, c].
    /// </summary>
    public static void RemoveAt<T>(ref T[] arr, int index) {
        for (int i=index; i<arr.Length-1; i++){
            arr[i] = arr[i+1];
        }
        Array.Resize(ref arr, arr.Length-1);
    }
    public Text resultText;
    public Text vathmos;
    private int score;
    public Transform resultsContainer;


    /// <summary>
    /// False until the first UpdateText finishes, so the first call removes nothing.
    /// </summary>
    private bool run;
    public void UpdateText()
    {
        if (run)
        {
            // Both arrays lose the same index, which keeps question i paired with answer i.
            RemoveAt(ref questions1, currentRNG);
            RemoveAt(ref answers1, currentRNG);
        }
        currentRNG = UnityEngine.Random.Range(0, questions1.Length-1);
        // This 1-based count feeds the title, e.g. 3 and 10 on the third of ten questions.
        count+=1;
        titlos.text = "Ερώτηση"+ count + "/" + qAmount;
        erwtisi.text = questions1[currentRNG].Trim();
        erwtiseis.Add(questions1[currentRNG].Trim());
        apantiseis.Add(answers1[currentRNG].Trim());
        run = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Chapters 1 and 3 ask 10 questions; chapters 2 and 4 ask 4.
        switch(AskisisChapter.askisiChapter){

            case(1): qAmount=10;
                questions1 = qtext1.text.Split('/');
                answers1 = atext1.text.Split('/');
                break;
            case(2): qAmount=4;
                questions1 = qtext2.text.Split('/');
                answers1 = atext2.text.Split('/');
                break;
            case(3): qAmount=10;
                questions1 = qtext3.text.Split('/');
                answers1 = atext3.text.Split('/');
                break;
            case(4): qAmount=4;
                questions1 = qtext4.text.Split('/');
                answers1 = atext4.text.Split('/');
                break;
        }
        run = false;
        session.Reset();
        panelQ.SetActive(true);
        panelR.SetActive(false);
        UpdateText();
        // Sized to qAmount. SubmitButton writes slot count-1 for each answered question.
        results = new string[qAmount];
        for (int i = 0; i < 4; i++)
        {
            Debug.Log(i + questions1[i]);
        }

        for (int i = 0; i < 4; i++)
        {
            Debug.Log(answers1[i]);
        }
        Debug.Log(questions1.Length);
        Debug.Log(answers1.Length);
    }

    /// <summary>
    /// Maps an answer key to the label shown on the results screen. Unknown keys return null, which
    /// string concatenation treats as empty, so the row shows only its prefix.
    /// </summary>
    private string translate(string eng)
    {
        switch (eng)
        {
            case ("hydrogen"): return "Υδρογόνο (H)";
            case ("nitrogen"): return "Άζωτο (N)";
            case ("carbon"): return "Άνθρακας (C)";
            case ("oxygen"): return "Οξυγόνο (O)";
            case ("helium"): return "Ήλιο (He)";
            case ("h2o"): return "H + O";
            case ("nh3"): return "N + H";
            case ("co2"): return "C + O";
            case ("no2"): return "N + O";
            case ("li3n"): return "Li + N";
            case ("nah"): return "Na + H";
            case ("ko2"): return "K + O";
            case ("rbh"): return "Rb + H";
            case ("lithium"): return "Λίθιο (Li)";
            case ("sodium"): return "Νάτριο (Na)";
            case ("potassium"): return "Κάλιο (K)";
            case ("rubidium"): return "Ρουβίδιο (Rb)";
            default: return null;
        }
    }
    void Finish()
    {
        // The cast comes before the division, so 7 of 10 gives 70 rather than integer 0.
        float scorePercentage = (float)score / qAmount * 100;
        
        
        
        for (int i = 0; i < results.Length; i++)
        {
            // Row i is child i of resultsContainer, and its result, question and answer texts are
            // its children 1, 2 and 3. The container therefore needs at least qAmount rows.
            Transform row = resultsContainer.GetChild(i);
            Text resultLabel = row.GetChild(1).gameObject.GetComponent<Text>();
            Text questionLabel = row.GetChild(2).gameObject.GetComponent<Text>();
            Text answerLabel = row.GetChild(3).gameObject.GetComponent<Text>();

            resultLabel.text = results[i];
            questionLabel.text = "Ε: " + erwtiseis[i];
            answerLabel.text = "Σωστή απάντηση: " + translate(apantiseis[i]);
            
            if (results[i] == "Σωστό") resultLabel.color = Color.green;
            else resultLabel.color = Color.red;
        }
        
        
        vathmos.text = "Τελικός βαθμός: " + scorePercentage + "%";
        if (scorePercentage >= 50)
        {
            vathmos.color = Color.green;
            // A pass is stored as 1 under "askisis" plus the chapter number, e.g. "askisis3". A
            // failing attempt never clears an earlier pass.
            PlayerPrefs.SetInt("askisis"+AskisisChapter.askisiChapter, 1);
        }
        else vathmos.color = Color.red;
        
        
    }
    public void SubmitButton()
    {
        apantisi = resultText.text;
        Debug.Log(apantiseis[count-1].Trim());
        // Exact, case-sensitive comparison against the trimmed recorded answer; resultText itself
        // is not trimmed.
        if (apantisi == apantiseis[count-1].Trim())
        {
            results[count-1] = "Σωστό";
            score += 1;
        }
        else results[count-1] = "Λάθος";
        apantisi = "";
        
        // count was raised when this question was shown, so it equals qAmount while the last one
        // is being answered. The return skips drawing another question.
        if (count == qAmount)
        {
            panelQ.SetActive(false);
            panelR.SetActive(true);
            Finish();
            return;
        }
        
        UpdateText();
    }

    public void MenuLoad()
    {
        // Shuts the XR loader down before leaving; Scene.Start initializes it again when its scene
        // loads.
        LoaderUtility.Deinitialize();
        session.Reset();
        // The -2 offset mirrors the +2 in Scene.askisisLoad, and MenuLoad2's -4 mirrors the +4 in
        // askis2isLoad.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 2);
    }
    public void MenuLoad2()
    {
        LoaderUtility.Deinitialize();
        session.Reset();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 4);
    }
    
}
