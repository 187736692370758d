/*
 * Serialized attachment entry holding its name, GameObject, sprite renderer and ObPath.
 */
using UnityEngine;

namespace UnitySpineImporter {
	[System.Serializable]
	public class SkinSlotAttachment {
		public string name;
		public GameObject gameObject;
		public SpriteRenderer sprite;
        public string ObPath;
	}
}
