using UnityEngine;

public class ItemAlchemyIconUIFactory : Factory<ItemAlchemyIconUI>
{
}
