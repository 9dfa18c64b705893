/// <summary>
/// Player photo size choice: small is 0, normal is 1.
/// </summary>
public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
