/// <summary>
/// One car's stats as text, the way Player parses them; maxSpeed and dMaxSpeed are indexes 0..5
/// into Player's speed arrays.
/// </summary>
public class CarModel
{
    public string life;
    public string maxSpeed;
    public string dMaxSpeed;
    public string aSpeed;
    public string oilCost;
    public string control;
}
