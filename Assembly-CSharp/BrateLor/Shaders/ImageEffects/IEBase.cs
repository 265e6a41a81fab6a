/*
 * Base for camera image effects. It lazily builds a hidden Material from the shader that a
 * subclass sets, finds the Camera on the same object, and offers blit to draw source into
 * destination through that material. The material is destroyed when the component is disabled and
 * is rebuilt on the next read.
 */
using UnityEngine; 

namespace BrateLor.Shaders.ImageEffects
{
    [System.Serializable]
    [ExecuteInEditMode]
    public class IEBase : MonoBehaviour
    {
        private Material _material;

        private Camera _camera;
        protected Material material
        {
            get
            {
                if (!_material)
                {
                    // shader must be assigned before material is first read, because the Material
                    // is built from it at that moment.
                    _material = new Material(shader);
                    // HideAndDontSave keeps the runtime material out of the hierarchy and out of
                    // saved scenes, so it has to be freed by hand, as OnDisable does.
                    _material.hideFlags = HideFlags.HideAndDontSave;
                }

                return _material;
            }
        }

        protected Shader shader { get; set; }

        protected Camera camera
        {
            get
            {
                if (!_camera)
                {
                    _camera = GetComponent<Camera>();
                }

                return _camera;
            }
        }
        private void Awake()
        {

        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
        }
        protected void blit(RenderTexture source, RenderTexture destination)
        {
            Graphics.Blit(source, destination, material);
        }
        void OnDisable()
        {
            if (_material)
            {
                // DestroyImmediate is used because the component also runs in edit mode, where
                // Destroy cannot be called.
                DestroyImmediate(_material);
            }
        }
    }
}
