/// <summary>
/// Ten members, P1 to P10, numbered consecutively from 3 to 12.
/// </summary>
enum Parameters
{
    P1 = 3,
    P2,
    P3,
    P4,
    P5,
    P6,
    P7,
    P8,
    P9,
    P10,
}
