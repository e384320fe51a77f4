/// <summary>
/// The game's data: one CarModel a car of PlayCars (car1..car3), and the oil station's distance
/// in each road group of both road variants.
/// </summary>
public class GameConfig
{
    public static CarModel[] carData = new CarModel[]
    {
        new CarModel { life = "300", maxSpeed = "3", dMaxSpeed = "2", aSpeed = "6", oilCost = "1.8", control = "1" },
        new CarModel { life = "320", maxSpeed = "4", dMaxSpeed = "3", aSpeed = "7", oilCost = "2", control = "2" },
        new CarModel { life = "350", maxSpeed = "5", dMaxSpeed = "4", aSpeed = "8", oilCost = "2.2", control = "3" },
    };

    // Each station stands on segment 14 of its group: (group - 1) * 217.2 + 14 * 217.2 / 16.
    public static float[,] roadLifeDis = new float[2, 4]
    {
        { 190, 407, 624, 842 },
        { 190, 407, 624, 842 },
    };

    public static bool Voice = true;
}
