/*
 * Marks models that hand out customization items as bonuses.
 */
namespace CalsaLio.Economy.Bonuses.Api
{
    public interface IBonusItemModel
    {
    }
}
