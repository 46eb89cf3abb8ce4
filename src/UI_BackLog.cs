using UnityEngine;

/// <summary>
/// NGUI label whose height is recomputed whenever its text changes.
/// </summary>
public class UI_BackLog : MonoBehaviour
{
    public GameObject obj;
    public UILabel label_log;
    public GameObject close;

    string beforeText = string.Empty;

    void Update()
    {
        if (label_log.text != beforeText)
        {
            ResizeHeight();
            beforeText = label_log.text;
        }
    }
			
	//文字列の高さ調整
	void ResizeHeight()
    {
        int line = 1;
        int count = 0;
        // Characters per line, estimated from fixed-width glyphs; e.g. width 600, fontSize 28,
        // spacingX 2 gives 20. A zero divisor throws.
        int line_chars = label_log.width / (label_log.fontSize + label_log.spacingX);
        string text = label_log.text;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] != '\n')
            {
                count++;
                // A line wraps once count reaches line_chars, and every '\n' also starts a new line;
                // the label height is line count times (fontSize + spacingY).
                if (count >= line_chars)
                {
                    count = 0;
                    line++;
                }
            }
            else
            {
                count = 0;
                line++;
            }
        }
        label_log.height = (label_log.fontSize + label_log.spacingY) * line;
    }

    /// <summary>
    /// バックログUIの設定
    /// </summary>
    public void BackLogActive(bool enable)
    {
        obj.SetActive(enable);
    }

}
