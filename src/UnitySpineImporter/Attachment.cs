/*
 * Serializable record pairing an attachment's name and AttachmentType with its representing
 * GameObject.
 */
using UnityEngine;

namespace UnitySpineImporter {
	[System.Serializable]
	public class Attachment {
		public string name;
		public AttachmentType type;
		public GameObject gameObject;

		public Attachment(string name, AttachmentType type, GameObject gameObject) {
			this.name = name;
			this.type = type;
			this.gameObject = gameObject;
		}
	}
}
