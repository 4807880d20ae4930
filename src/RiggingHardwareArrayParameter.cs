/*
 * Parameter holding a list of crane IDs and a list of rigging strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

public class RiggingHardwareArrayParameter : AbstractParameter
{
    public List<int> craneIDs = new List<int>();
    public List<string> riggingLists = new List<string>();
}
