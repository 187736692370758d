using System.Collections.Generic;
using UnityEngine;

namespace UnitySpineImporter {
	/// <summary>
	/// Dictionary from skin name to that skin's slot-by-name map.
	/// </summary>
	public class SlotGOByNameBySkinName : Dictionary<string, SlotGOByName> {
		
	}
}
