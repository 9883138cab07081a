using UnityEngine;

/// <summary>
/// Item templates by templateId.
/// </summary>
public class ItemTemplateDatabase : MonoBehaviour {
    [SerializeField] private ItemTemplate[] templates;

    /// <summary>
    /// Returns the first template with this id, or null.
    /// </summary>
    public ItemTemplate GetTemplate(int id) {
        foreach (ItemTemplate template in templates) {
            if (template.templateId == id) {
                return template;
            }
        }
        return null;
    }
}
