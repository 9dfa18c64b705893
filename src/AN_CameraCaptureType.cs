/// <summary>
/// Camera capture choice between a thumbnail and a full-size photo.
/// </summary>
public enum AN_CameraCaptureType {
	Thumbnail,
	FullSizePhoto
}
