/// <summary>
/// Object names ending in FTG; None is zero and the fourteen others follow in listed order.
/// </summary>
public enum FTGObjects
{
    None,
    ConcertProgrammeFTG,
    ChessboardFTG,
    ChairFTG,
    ComputerFTG,
    KitchenWindowFTG,
    DinnerPlateFTG,
    CushionFTG,
    StarmapFTG,
    TelescopeFTG,
    UmbrellaFTG,
    PlaneTicketFTG,
    RingFTG,
    RadioFTG,
    PhotoFrameFTG
}
