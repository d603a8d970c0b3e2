// Stand-in for the match AI engine's notification callback type, which FcmCallback.BeginMatch takes.
public delegate void AiCSNoti(float fTime, int iPlayMode, int iNotiType, int iUserId1, int iUserId2, int iVal1, int iVal2,
	float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime,
	int iVal5, int iVal6, int iVal7, int iVal8, int iVal9, int iVal10, int iVal11, int iVal12, int iVal13, int iVal14, int iVal15, int iVal16, int iVal17, int iVal18);
