/*
 * Parameter choosing a sky by integer code, together with a URL string.
 */
using UnityEngine;
class SkyboxParameter : AbstractParameter
{
    public int Sky;
    public string URL;
}
