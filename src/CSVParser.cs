/*
 * Loads CSV text from a Unity Resources TextAsset and feeds it row by row to overridable hooks.
 * SplitCsvGrid splits the text into lines and each line into fields, cuts each row at its first
 * empty field, and hands it to ParseData. ParseData keeps row 0 as _Header and passes every later
 * row to the virtual Parse, which subclasses override to handle the data.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Text.RegularExpressions;

public class CSVParser
{
    /// <summary>
    /// csv의 0행 헤더 정보를 담음
    /// </summary>
    protected string[] _Header;


    /// <summary>
    // Destructor
    /// </summary>
    ~CSVParser()
    {
        _Header = null;
    }

    public virtual void Load()
    {
    }

    public virtual void Parse(string[] inputData)
    {
    }

    public void LoadFile(string filePath)
    {
        // The path is relative to a Resources folder without extension; if no asset is found,
        // resource is null and reading its text throws.
        var resource = Resources.Load<TextAsset>(filePath);
        SplitCsvGrid(resource.text);
    }

    /// <summary>
    /// csv 데이터 전체를 출력하는 디버그용 함수
    /// </summary>
    public void DebugOutPutGrid(string[,] grid)
    {
        string _tempStr = string.Empty;
        for (int y =0; y <= (grid.GetUpperBound(1)); y++)
        {
            for (int x = 0; x <= (grid.GetUpperBound(0)); x++)
            {
                _tempStr += grid[x, y];
                _tempStr += "|";
                _tempStr += "\n";
            }
            UnityEngine.Debug.Log(_tempStr);
        }
    }

    /// <summary>
    /// csv line을 분리
    /// </summary>
    public void SplitCsvGrid(string csvText)
    {
        // Both Windows and Unix line endings are accepted, and a trailing newline yields a final
        // empty line.
        var lines = csvText.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
        int gridColumnMax = 0;

        for (int i = 0; i < lines.Length; i++)
        {
            var row = SplitCsvLine(lines[i]);
            gridColumnMax = Mathf.Max(gridColumnMax, row.Length);
        }

        // csv file to string
        for (int i = 0; i < lines.Length; i++)
        {
            bool parseSuccess;
            var trimmedLines = SplitCsvLine(lines[i]);

            // 엑셀에서 비어있는 항목에 ,명령어를 입력시키는 경우가 생기고 거기서 이상한 문제가 발생함 (실제로 발생함)
            if (trimmedLines.Length < 2)
            {
                // Processing stops at the first row with fewer than two fields, such as a blank
                // trailing line, so any rows after it are ignored.
                break;
            }

            for (int j = 0; j < trimmedLines.Length; j++)
            {
                if (trimmedLines[j] == string.Empty || csvText.Length == 0)
                {
                    // Truncates the row at its first empty field and drops everything after it:
                    // fields ["a","","b"] give j = 1, the array becomes ["a"], and the loop then
                    // ends.
                    Array.Resize<string>(ref trimmedLines, j);
                }
            }

            if (csvText.Length == 0)
            {
                continue;
            }

            parseSuccess = ParseData(trimmedLines, i);
            if (!parseSuccess)
                Debug.LogError("Parsing fail : " + trimmedLines.ToString());
        }
    }

    /// <summary>
    /// 한 줄의 데이터를 파싱하는 함수
    /// </summary>
    public bool ParseData(string[] inputData, int lineCount)
    {
        if (lineCount == 0)
        {
            // Row 0 becomes the header and is not passed to Parse.
            _Header = inputData;
            return true;
        }

        Parse(inputData);
        return true;
    }

    /// <summary>
    ///  csv 한 줄을 필드 단위로 분리하는 부분
    /// </summary>
    public string[] SplitCsvLine(string line)
    {
        // ExplicitCapture leaves only the named group x capturing, so group 1 holds each field's
        // text; quoted fields come back without their outer quotes.
        return System.Text.RegularExpressions.Regex.Matches(line,
                                                             @"(((?<x>(?=[,\r\n]+|(?<=,)$))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
                                                             System.Text.RegularExpressions.RegexOptions.ExplicitCapture)
                        .Cast<System.Text.RegularExpressions.Match>()
                        .Select(m => m.Groups[1].Value)
                        .ToArray();
    }
}
