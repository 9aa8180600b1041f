// The points of each species.
public class Scoring {
	public static int ChickenScore = 10, FrogScore = 20, SquirrelScore = 30, TurtuleScore = 40, RatScore = 50, RabiScore = 60, SpiderScore = 70;
}
