/*
 * Dictionary from slot name to SkinSlotGO, given its own type name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnitySpineImporter {
	public class SlotGOByName : Dictionary<string, SkinSlotGO> {
		
	}
}
