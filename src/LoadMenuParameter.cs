using System.Collections.Generic;
using Sirenix.OdinInspector;
using static BackendUIModel;
/// <summary>
/// Load page: the load's shape, size, weight, centre of gravity, colour, image or 3D object, and
/// its tilt-up openings. The div flags say which fields the shape shows; changeLoadType,
/// addOpening and deleteOpening are requests to the server.
/// </summary>
public class LoadMenuParameter : AbstractParameter
{
    public PossibleShapes loadType;
    public bool changeLoadType;
    public string fileName;

    public double loadWeight;
    public string color;
    public string txtColor;
    public double angle;
    public double rotation;
    public bool rotatesWithBoom;
    public string txt3DObject;
    public DropDownListModel imageList = new DropDownListModel();

    public double length;
    public double width;
    public double height;
    public double depth;
    public double size;
    public double diameter;
    public double radius;
    public double cogx;
    public double cogy;
    public double cogz;

    public bool div3DObject;
    public bool divColor;
    public bool divImage;
    public bool divUploadImage;
    public bool divLength;
    public bool divWidth;
    public bool divDepth;
    public bool divHeight;
    public bool divSize;
    public bool divDiameter;
    public bool divRadius;

    public bool grpTiltUp;
    public bool showTiltUpList;
    public List<string> tiltUpList = new List<string>();
    public int lstTiltUpSelectedIndex;
    public string txtCutoutName;
    public double cutoutX;
    public double cutoutY;
    public double cutoutWidth;
    public double cutoutHeight;
    public bool cutoutNameEnabled;
    public bool cutoutXEnabled;
    public bool cutoutYEnabled;
    public bool cutoutWidthEnabled;
    public bool cutoutHeightEnabled;
    public bool addOpening;
    public bool deleteOpening;
    public int openingIndex;
}
