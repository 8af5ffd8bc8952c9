/*
 * Widens the gap between characters of a UI Text by moving each character's vertices right in
 * proportion to its place within its line. Line turns a line's character count into a span of the
 * six-vertices-per-character stream, and ModifyMesh shifts those vertices and writes them back
 * into the VertexHelper's four-vertex quads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Line
{
    private int _startVertexIndex;
    private int _endVertexIndex;
    private int _vertexCount;
    public Line(int startVertexIndex, int length)
    {
        this._startVertexIndex = startVertexIndex;
        // Each character takes six stream vertices; for example Line(12, 3) covers indices 12 to
        // 29.
        this._endVertexIndex = length * 6 - 1 + startVertexIndex;
        this._vertexCount = length * 6;
    }
    public int StartVertexIndex
    {
        get
        {
            return _startVertexIndex;
        }
    }
    public int EndVertexIndex
    {
        get
        {
            return _endVertexIndex;
        }
    }
    public int VertexCount
    {
        get
        {
            return _vertexCount;
        }
    }
}

[AddComponentMenu("UI/Effects/TextSpacing")]


public class TextSpacing : BaseMeshEffect
{

    public float _textSpacing = 1;

    public TextSpacing() { }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive() || vh.currentVertCount == 0)
        {
            return;
        }

        var text = GetComponent<Text>();
        if (text == null)
        {
            Debug.LogError("Missing Text component");
            return;
        }

        var verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        string[] lines = text.text.Split('\n');//每一行
        Line[] lineInfos = new Line[lines.Length];
        for (int i = 0; i < lineInfos.Length; i++)
        {
            if (i == 0)
            {
                // Every line except the last counts one extra character for its newline; a
                // single-line text takes this first branch too.
                lineInfos[i] = new Line(0, lines[i].Length + 1);
            }
            else if (i > 0 && i < lineInfos.Length - 1)
            {
                lineInfos[i] = new Line(lineInfos[i - 1].EndVertexIndex + 1, lines[i].Length + 1);
            }
            else
            {
                lineInfos[i] = new Line(lineInfos[i - 1].EndVertexIndex + 1, lines[i].Length);
            }
        }
        for (int i = 0; i < lineInfos.Length; i++)
        {
            // Starting six vertices in leaves each line's first character where it is.
            for (int j = lineInfos[i].StartVertexIndex + 6; j <= lineInfos[i].EndVertexIndex; j++)
            {
                if (j < 0 || j >= verts.Count)
                {
                    continue;
                }
                UIVertex vertex = verts[j];
                // The offset is spacing times the character's index in the line; with spacing 2
                // the third character, where (j - start) / 6 = 2, moves 4 units.
                vertex.position += new Vector3(_textSpacing * ((j - lineInfos[i].StartVertexIndex) / 6), 0, 0);
                verts[j] = vertex;
                // Stream positions 0 to 2 map to quad corners 0 to 2 and position 4 to corner 3;
                // for example j = 16 sets quad vertex 2 * 4 + 3 = 11, while positions 3 and 5
                // repeat corners already set.
                if (j % 6 <= 2)
                {
                    vh.SetUIVertex(vertex, (j / 6) * 4 + j % 6);
                }
                if (j % 6 == 4)
                {
                    vh.SetUIVertex(vertex, (j / 6) * 4 + j % 6 - 1);
                }
            }
        }
    }
}
