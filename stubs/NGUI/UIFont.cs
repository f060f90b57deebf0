// Stand-in for NGUI's UIFont (NGUI is a paid Unity asset): a name, no art.
public class UIFont : UnityEngine.Object
{
}
