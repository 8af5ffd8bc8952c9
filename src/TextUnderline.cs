/*
 * 自用的下划线脚本，支持link调色
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Draws one child Image bar under each link span of the Text on this object, after stripping the
/// link tags out of the displayed string.
/// </summary>
public class TextUnderline : MonoBehaviour
{
    /// <summary>
    /// One reusable underline slot: the character range from startIdx up to endIdx in the stripped
    /// text, its bar color and its bar object, which is created on first use and afterwards only
    /// hidden or shown.
    /// </summary>
    private class UnderlineInfo
    {
        public bool active;
        public int startIdx;
        public int endIdx;
        public Color color;
        public GameObject go;
    }

    /// <summary>
    /// Added to the middle character's cursor y before scaling, to move bars up or down.
    /// </summary>
    public float offset;
    private Text text;
    private RectTransform textRectTrans;
    private TextGenerator textGenerator;
    private System.Text.StringBuilder textBuilder = new System.Text.StringBuilder();
    /// <summary>
    /// Group 1 captures the color's hex digits and group 2 the linked text, both matched lazily so
    /// several links in one string stay separate.
    /// </summary>
    private readonly Regex linkRegex = new Regex("<link color=#(.*?)>(.*?)(</link>)", RegexOptions.Singleline);
    private List<UnderlineInfo> underlineList = new List<UnderlineInfo>();
    /// <summary>
    /// Bar height, applied unscaled as the vertical size.
    /// </summary>
    public float thick = 1f;

    /// <summary>
    /// Strips link tags and records each link's character range in the stripped output; underline
    /// entries are reused in order and only grow. Only the last stripped output, as written back,
    /// keeps its underlines.
    /// </summary>
    protected string GetOutputText(string input)
    {
        if (input != textBuilder.ToString())
        {
            ResetUnderlines();
        }
        textBuilder.Length = 0;
        int indexText = 0;
        MatchCollection matchCollection = linkRegex.Matches(input);

        if (matchCollection.Count > 0)
        {
            ushort index = 0;
            foreach (Match match in matchCollection)
            {
                index++;

                UnderlineInfo info;
                if (index > underlineList.Count)
                {
                    info = new UnderlineInfo();
                    info.active = true;
                    underlineList.Add(info);
                }
                else
                {
                    info = underlineList[index - 1];
                    info.active = true;
                }

                // Worked example: for ab<link color=#ff0000>cd</link>e the builder holds abcd
                // after these appends, so startIdx = 4 - 2 = 2, endIdx = 4, and the final output
                // is abcde.
                textBuilder.Append(input.Substring(indexText, match.Index - indexText));
                textBuilder.Append(match.Groups[2].Value);
                indexText = match.Index + match.Length;
                info.startIdx = textBuilder.Length - match.Groups[2].Length;
                info.endIdx = info.startIdx + match.Groups[2].Length;
                info.color = HexToColor(match.Groups[1].Value);
            }
        }

        // With no matches this copies the input unchanged.
        textBuilder.Append(input.Substring(indexText, input.Length - indexText));
        return textBuilder.ToString();
    }

    public Color HexToColor(string hex)
    {
        // Reads only the first six hex digits as red, green and blue, with alpha fixed at 1;
        // ff8000 gives (1, 128/255 ≈ 0.502, 0, 1). Shorter strings throw from Substring and
        // non-hex digits from byte.Parse.
        byte r = byte.Parse(hex.Substring(0, 2),System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        float red = (float)r / 255f;
        float green = (float)g / 255f;
        float blue = (float)b / 255f;
        return new Color(red, green, blue, 1f);
    }

    public void ResetUnderlines()
    {
        foreach (UnderlineInfo underlineInfo in underlineList)
        {
            underlineInfo.active = false;
            if (underlineInfo.go != null)
            {
                underlineInfo.go.SetActive(false);
            }
        }
    }

    void Awake()
    {
        text = GetComponent<Text>();
        textRectTrans = GetComponent<RectTransform>();
        textGenerator = text.cachedTextGenerator;
    }

    public void OutOfDate()
    {
        // Parsing may assign a shorter string to text.text, so ForceUpdateCanvases refreshes
        // layout before RebuildUnderline reads the generator's character and line arrays.
        PraseText();
        Canvas.ForceUpdateCanvases();
        RebuildUnderline();
    }

    void PraseText()
    {
        string inputText = text.text;
        string outputText = GetOutputText(inputText);
        // Writing back only when the length changed leaves tag-free text untouched, and an empty
        // input is never written.
        if(inputText.Length!=0 && inputText.Length != outputText.Length)
            text.text = outputText;
    }

    void RebuildUnderline()
    {
        UICharInfo[] infoArray = textGenerator.GetCharactersArray();
        if (infoArray.Length <= 0)
            return;
        UILineInfo[] lineArray = textGenerator.GetLinesArray();
        if (lineArray.Length <= 0)
            return;

        Canvas canvas = GetComponentInParent<Canvas>();
        // Generator positions are in canvas pixels; multiplying by 1 / scaleFactor gives local
        // units, so with scaleFactor 2 a 24-pixel span becomes 12.
        float scaleRate = 1f / canvas.scaleFactor;
        float lineHeight = lineArray[0].height;

        for (int k = 0; k < underlineList.Count; k++)
        {
            UnderlineInfo underlineInfo = underlineList[k];
            // Slots are activated from the front in match order, so the first inactive one ends
            // the active run.
            if (!underlineInfo.active)
                break;
            int startIdx = underlineInfo.startIdx;
            int endIdx = underlineInfo.endIdx;
            RectTransform rectTrans;
            if (underlineInfo.go == null)
            {
                GameObject lineObj = new GameObject("underline" + k);
                underlineInfo.go = lineObj;
                Image image = lineObj.AddComponent<Image>();
                image.color = underlineInfo.color;
                Texture2D texture2D = Texture2D.whiteTexture;
                Sprite sprite = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0.5f, 0.5f));
                image.sprite = sprite;
                rectTrans = lineObj.GetComponent<RectTransform>();
                rectTrans.SetParent(transform, false);
                // Anchoring at the text's pivot makes anchoredPosition an offset from that pivot.
                rectTrans.anchorMin = textRectTrans.pivot;
                rectTrans.anchorMax = textRectTrans.pivot;
            }
            else
            {
                GameObject lineObj = underlineList[k].go;
                underlineInfo.go.SetActive(true);
                rectTrans = lineObj.GetComponent<RectTransform>();
                Image image = lineObj.GetComponent<Image>();
                image.color = underlineInfo.color;
            }
            // x is the midpoint of the start and end cursors and y comes from the middle
            // character; with startIdx 2, endIdx 4, cursor x 20 and 44 and scale 0.5, the bar sits
            // at x 16 and is 12 wide.
            rectTrans.anchoredPosition = new Vector2(scaleRate * (infoArray[startIdx].cursorPos.x + infoArray[endIdx].cursorPos.x) / 2, scaleRate * (infoArray[(startIdx+endIdx)/2].cursorPos.y+ offset));
            rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scaleRate * Mathf.Abs(infoArray[startIdx].cursorPos.x - infoArray[endIdx].cursorPos.x));
            rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, thick);
        }
    }

    void OnEnable()
    {
        // OutOfDate then runs whenever the Text marks its vertices dirty, including after
        // PraseText assigns the stripped string.
        text.RegisterDirtyVerticesCallback(OutOfDate);
    }

    void OnDisable()
    {
        text.UnregisterDirtyVerticesCallback(OutOfDate);
    }
}
