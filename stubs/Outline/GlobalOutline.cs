// Stand-in for the same outline effect asset where a part of the program names it without a namespace (as Outline): the one in Plugins.Outline.
public class Outline : Plugins.Outline.Outline
{
}
