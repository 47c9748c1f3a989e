// Stands in for NGUI, the UI library that is not on these machines: the type alone, as the game's
// interfaces name it.
public class UIPanel { }
