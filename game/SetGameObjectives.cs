// The catch counts of each species, counted up by foxcollision.
public class SetGameObjectives {
	public static int total_Chicken_Count, total_Frog_Count, total_Squirrel_Count, total_Turtule_Count, total_Rat_Count, total_Rabi_Count, total_Spider_Count;
}
