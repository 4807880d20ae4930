/// <summary>
/// Serializable hardware data (size, weight, capacity, flip and rotate) with an Init that does
/// nothing.
/// </summary>
[System.Serializable]
public class HardwareBase 
{
    public void Init()
    {

    }

    public float Size { get; set; }


    public float Weight { get; set; }


    public float Capacity { get; set; }

    public bool Flip { get; set; }


    public bool Rotate { get; set; }
}
