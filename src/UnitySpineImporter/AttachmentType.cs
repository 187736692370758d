namespace UnitySpineImporter {
	/// <summary>
	/// The kind of an attachment.
	/// </summary>
	public enum AttachmentType {
		REGION
	}
}
