/*
 * Serialized skin slot whose attachments array is indexed by name through a cache built on first
 * lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnitySpineImporter {
	[System.Serializable]
	public class SkinSlot {
		public string name;

		public GameObject gameObject;
		public SkinSlotAttachment[] attachments;

		Dictionary<string, SkinSlotAttachment> _attachments;

		/// <summary>
		/// An unknown attachment name throws KeyNotFoundException. Use containsAttachment to test
		/// first.
		/// </summary>
		public SkinSlotAttachment this[string attahcmentName] {
	  		get{ 
				if(_attachments == null) {
					resetCache();
				}

				return _attachments[attahcmentName];
			} 
		}

		/// <summary>
		/// Must be called again after the attachments array changes, since the cache is never
		/// rebuilt otherwise. Duplicate names throw.
		/// </summary>
		public void resetCache() {
			_attachments = new Dictionary<string, SkinSlotAttachment>(); 

			for(int i = 0; i < attachments.Length; ++i) {
				_attachments.Add(attachments[i].name, attachments[i]);
			}
		}

		public bool containsAttachment(string attachmentName) {
			if(_attachments == null) {
				resetCache();
			}

			return _attachments.ContainsKey(attachmentName);
		}
	}
}
