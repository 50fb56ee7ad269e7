// Stand-in for the Unity engine's Camera, Renderer, SpriteRenderer, Sprite and Material (nothing is drawn).
namespace UnityEngine
{
    /// <summary>A camera; screen and world points map one to one.</summary>
    public class Camera : Behaviour
    {
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    /// <summary>A blank placeholder image.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
    }
}
