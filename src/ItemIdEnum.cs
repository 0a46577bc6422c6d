/// <summary>
/// Every item of the game: currencies, fragments, paid packs, and the heroes (JueSe), pets (ChongWu),
/// hallows (ShenQi) and weapons (WuQi, hero * 3 + weapon) as granted items. The numbers are the ids
/// of the drop lists in the stage config.
/// </summary>
public enum ItemIdEnum
{
    JinBi = 0,
    ZuanShi = 1,
    AoTeShuiJing = 2,
    XingZhiChen = 3,
    TiLi = 4,

    // Pet fragments, one per pet in pet order.
    DianZiGeMoLaSuiPian = 10,
    ShengShouXiePaDunSuiPian = 11,
    JiFengBaLaiLuSuiPian = 12,
    ShiZiXingJiaLuMuSuiPian = 13,
    DiWuChongWuSuiPian = 14,

    YiJianManJi = 20,
    ShouChongLiBao = 21,
    BaiYinVIP = 22,
    HuangJinVIP = 23,
    ChongWuDaLiBao = 24,
    QuanJueSeLiBao = 25,
    OnePercentLiBao = 26,
    SaiLuoGift = 27,

    JinBi10000 = 30,
    JinBi50000 = 31,
    JinBi150000 = 32,
    ZuanShi288 = 33,
    ZuanShi888 = 34,
    ZuanShi1500 = 35,
    ShopVideoCoin = 36,
    ShopVideoDiamond = 37,

    MonthForCM = 40,
    MonthForCUVIP = 41,
    MonthForCUJinPai = 42,
    MonthForCUBoJin = 43,

    JueSe0 = 100, JueSe1, JueSe2, JueSe3, JueSe4,
    ChongWu0 = 200, ChongWu1, ChongWu2, ChongWu3, ChongWu4,
    ShenQi0 = 300, ShenQi1, ShenQi2, ShenQi3, ShenQi4,
    WuQi00 = 400, WuQi01, WuQi02, WuQi10, WuQi11, WuQi12, WuQi20, WuQi21, WuQi22,
    WuQi30, WuQi31, WuQi32, WuQi40, WuQi41, WuQi42,
}
