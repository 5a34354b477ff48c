using UnityEngine;

namespace Prinetor.Scripts.Destroyer
{
    public class DestroyerItems : MonoBehaviour
    {
        // Start is called before the first frame update
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
        }

        /// <summary>
        /// Destroys any object whose 2D collider enters this trigger, with no tag or layer check.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D other)
        {
            Destroy(other.gameObject);
        }
    }
}
