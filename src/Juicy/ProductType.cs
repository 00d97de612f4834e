/*
 * Lists the three kinds a store product can have.
 */
namespace Juicy
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
