/// <summary>
/// A plain Systems container whose constructor drops the given name.
/// </summary>
public class Feature : Entitas.Systems
{
    public Feature(string name) { }
    public Feature() { }
}
