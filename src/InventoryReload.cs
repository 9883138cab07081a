/*
 * Single-method contract for an object whose contents can be rebuilt on demand through Reload.
 */
using UnityEngine;

public interface InventoryReload {
	void Reload();
}
