// Stand-in for the Unity engine: its parts as plain data. Nothing is simulated or drawn; what a part would
// show or play is only kept, so that the scripts and the host can read it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>No physics: forces move nothing, and the other values are only kept.</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public float drag;

        public void AddForce(Vector3 force)
        {
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    /// <summary>Centred on its object's position; the only shape that Physics.Raycast meets.</summary>
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class MeshCollider : Collider
    {
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => flags[name] = value;

        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Only the main colour, "_Color", is kept.</summary>
    public class Material : Object
    {
        public Texture mainTexture;
        public Color color;

        public void SetColor(string name, Color value)
        {
            if (name == "_Color")
            {
                color = value;
            }
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Skybox : Behaviour
    {
        public Material material;
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogDensity;
        public static Color ambientLight;
    }

    public class SplatPrototype
    {
        public Texture2D texture;
        public Vector2 tileSize;
    }

    public class TerrainData : Object
    {
        public SplatPrototype[] splatPrototypes = new SplatPrototype[0];
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData = new TerrainData();
    }

    /// <summary>There is no sound device: a clip played is only logged.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => Debug.Log("(sound) " + clip?.name);
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    /// <summary>Placed at transform.position in screen fractions, moved and sized by pixelInset in pixels.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition)
        {
            Rect onScreen = new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return onScreen.Contains(screenPosition);
        }
    }

    /// <summary>A plain orthographic camera looking along +z: one world unit a pixel, the screen centre on its position.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), Vector3.forward);
        }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled SphereCollider of an active object that the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>().Where(s => s.enabled))
            {
                Vector3 toCentre = sphere.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float missSqr = toCentre.sqrMagnitude - along * along;
                if (missSqr > sphere.radius * sphere.radius)
                {
                    continue;
                }
                float distance = along - Mathf.Sqrt(sphere.radius * sphere.radius - missSqr);
                if (distance >= 0 && distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = sphere, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
    }
}
