/*
 * Two-level lookup from slot name, then attachment name, to an attachment GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnitySpineImporter {
	public class AttachmentGOByNameBySlot : Dictionary<string, AttachmentGOByName> {

		/// <summary>
		/// Returns null when the slot or the attachment name is missing, instead of throwing.
		/// </summary>
		public GameObject tryGetValue(string slotName, string attachmentName) {
			if(this.ContainsKey(slotName) && this[slotName].ContainsKey(attachmentName)) {
				return this[slotName][attachmentName];
			} else {
				return null;
			}
		}

		/// <summary>
		/// Creates a slot's inner dictionary on first use. Adding an attachment name twice within a
		/// slot throws from Dictionary.Add.
		/// </summary>
		public void add(string slotName, string attachmentName, GameObject attachmentGO) {
			if(this.ContainsKey(slotName)) {
				this[slotName].Add(attachmentName, attachmentGO);
			} else {
				AttachmentGOByName attachmentGOByName = new AttachmentGOByName();
				attachmentGOByName.Add(attachmentName, attachmentGO);
				this.Add(slotName, attachmentGOByName);
			}
		}
	}
}
