/// <summary>
/// Two serializable enums; PlayPopups numbering starts at 1, so NONE is 4.
/// </summary>
[System.Serializable]
public enum CameraView
{
	CAMERA_1,
	CAMERA_2,
	CAMERA_3
}

[System.Serializable]
public enum PlayPopups
{
	PAUSED = 1,
	FAILED,
	PARKED,
	NONE
}
