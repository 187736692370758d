/*
 * Slot GameObject with its sprite renderers, plus a name lookup built on first access.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnitySpineImporter {
	[System.Serializable]
	public class SkinSlotGO {
		public GameObject attachmentGO;
		public SpriteRenderer[] innerSprites;

		Dictionary<string, SpriteRenderer> _spriteByName;

		public Dictionary<string, SpriteRenderer> spriteByName {
			get {
				// Built once and keyed by each renderer's object name. Later changes to
				// innerSprites are not reflected, and duplicate names throw.
				if(_spriteByName == null) {
					_spriteByName = new Dictionary<string, SpriteRenderer>();

					for(int i = 0; i < innerSprites.Length; ++i) {
						_spriteByName.Add(innerSprites[i].name, innerSprites[i]);
					}
				}

				return _spriteByName;
			}
		}
	}
}
