// Stand-in for the ex2D sprite plug-in, which no registry serves: a sprite, whose size the scene
// gives the Renderer on its GameObject, and a text sprite.
using UnityEngine;

public class exSprite : MonoBehaviour
{
}

public class exSpriteFont : MonoBehaviour
{
    public string text;
}
