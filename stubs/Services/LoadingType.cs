// Stand-in for the Google Play Games plugin's LoadingType: the waiting indicator shown during a cloud call.
public enum LoadingType { Circle = 1 }
