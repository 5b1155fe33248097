/*
 * Draws a Vectrosity line whose points follow the positions of the chained puzzle blocks. SetLine
 * creates an empty line, AdditionalLine adds points, and BeginDraw enables drawing. After that,
 * Draw runs each frame: it moves each point to its block's position, remapped into a 640 by 1136
 * reference space, and marks blocks once the chain is long enough. DrawClear destroys the line and
 * everything on the draw canvas, turns drawing off and calls SetLine again to start over.
 */
using Vectrosity;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DrawLineView : BaseView<DrawLineView> {

    public Material lineMaterial;
    VectorLine line;
    List<Color32> lineColors;
    bool continuous = false;

    [SerializeField]
    Camera _mainCam;

    [SerializeField]
    GameObject _drawCanvas;

    bool _registerFlag;
    bool _canvasScalerFlag;

    float _lineWidth;

    [SerializeField]
    GameObject
        startPoint,
        endPoint;

	void Start () {
        VectorLine.SetCanvasCamera(_mainCam);

        _lineWidth = 21.0f;
    }

    void Update () {

        // The search runs at most once, because the flag is set even when Find returns nothing.
        if(null == _drawCanvas && !_registerFlag) {
            _drawCanvas = GameObject.Find("VectorCanvas");
            _registerFlag = true;
        }

        // 最初の一回だけ
        if(_registerFlag && !_canvasScalerFlag) {
            _drawCanvas.AddComponent<CanvasScaler>();
            _canvasScalerFlag = true;
        }

        // 描画領域(Canvasスケーラーを参照)
        if(_canvasScalerFlag) {
            // These settings are applied again every frame; the reference resolution matches the
            // 640 by 1136 space that Draw maps points into.
            _drawCanvas.GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            _drawCanvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(640.0f, 1136.0f);
            _drawCanvas.GetComponent<CanvasScaler>().screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            _drawCanvas.GetComponent<Canvas>().planeDistance = 10.0f;
        }

        Draw();
	}

    void Draw() {

        if(null == line) {
            return;
        }

        if(0 >= line.points2.Count) {
            return;
        }

        if(!continuous) {
            return;
        }

        var chainCount = 0;
        bool coinMarkerFlag = false;

        foreach(var blockData in SingletonMonoBehaviourFast<PuzzleSystemManager>.Instance.BlockData) {

            // Any null entry or missing block clears all lines through DrawLineModel and ends the
            // frame without drawing.
            if(null == blockData) {
                BaseModel<DrawLineModel>.Instance.DrawAllClear();
                return;
            }

            if(null == blockData.Block) {
                BaseModel<DrawLineModel>.Instance.DrawAllClear();
                return;
            }

            Vector3 pos = _mainCam.WorldToScreenPoint(blockData.Block.transform.position);
            Vector3 stPos = _mainCam.WorldToScreenPoint(startPoint.transform.position);
            Vector3 edPos = _mainCam.WorldToScreenPoint(endPoint.transform.position);

            // startPoint is the top-left corner of the area and endPoint the bottom-right. For
            // example, with start at (100, 900) and end at (500, 100), the area is 400 by 800; a
            // block at (300, 500) then maps to (320, 568).
            float areaWidth = edPos.x - stPos.x;
            float areaHeight = stPos.y - edPos.y;

            float offsetX = pos.x - stPos.x;
            float offsetY = pos.y - edPos.y;

            pos.x = 640f * offsetX / areaWidth;
            pos.y = 1136f * offsetY / areaHeight;

            pos.z = 0;

            // pointKey indexes points2, so it has to be below the number of points added through
            // AdditionalLine.
            line.points2[blockData.pointKey] = pos;
            chainCount++;

            // Once chainCount reaches GIVING_COIN_CHAIN_COUNT, this block and every later block in
            // the list get the marker flag set to true.
            if(Common.GIVING_COIN_CHAIN_COUNT <= chainCount) {
                coinMarkerFlag = true;
            }

            blockData.BlockController.OnMaker(coinMarkerFlag);
        }

        line.Draw();
    }
	
    public void SetLine() {
        lineColors = new List<Color32>();
        lineColors.Add(Color.white);

        // The old line is drawn one last time before it is replaced.
        if(null != line) {
            line.Draw();
        }

        // The width comes from Start, so a call made before Start runs uses the field's default of
        // zero.
        line = new VectorLine("Line", new Vector2[0], lineMaterial, _lineWidth, LineType.Continuous, Joins.Fill);

        if(null != line) {
            line.Draw();
        }
    }

    public void BeginDraw() {
        continuous = true;
    }

    public void DrawClear() {

        if(null != line) {
            line.points2.Clear();
        }

        VectorLine.Destroy(ref line);

        foreach(Transform child in _drawCanvas.transform) {
            Destroy(child.gameObject);
        }

        continuous = false;

        SetLine();
    }

    public void AdditionalLine(Vector2 position) {
        line.points2.Add(position);
    }

    public int GetTotalLineCount() {
        return line.points2.Count;
    }

    public void RemoveLine(int index) {
        line.points2.RemoveAt(index);
    }
}
