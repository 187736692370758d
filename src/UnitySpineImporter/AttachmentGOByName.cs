/*
 * Dictionary from attachment name to GameObject, given its own type name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnitySpineImporter {
	public class AttachmentGOByName : Dictionary<string, GameObject> {

	}
}
