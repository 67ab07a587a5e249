// ItemSlotHandler names `using CommonVariable;`; what it uses (the store item data and the game info)
// stands in the global namespace.
namespace CommonVariable
{
}
