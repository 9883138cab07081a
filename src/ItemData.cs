/*
 * Serializable base for items: template id, item level and grade, readable through properties or
 * public fields.
 */
using UnityEngine;


[System.Serializable]
public class ItemData {
    [SerializeField] protected int templateId;
    [SerializeField] public int ilevel;
    [SerializeField] public int iGrade;

    public int TemplateId { get { return templateId; } }
    public int ILevel { get { return ilevel; } }
    public int IGrade { get { return iGrade; } }
}
