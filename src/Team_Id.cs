/// <summary>
/// Names the two teams, RED and BLUE.
/// </summary>
public enum Team_Id
{
    RED,
    BLUE
}
