/// <summary>
/// Copies one Entity_Enemy row field by field into settable properties, so changing an Enemy's
/// values leaves the row's own int fields untouched.
/// </summary>
public class Enemy
{
    public Enemy(Entity_Enemy.Param e)
    {
        ID = e.id;
        Name = e.name;
        Image = e.image;
        HP = e.hp;
        ATK = e.atk;
        DEF = e.def;
        Exp = e.exp;
        Money = e.money;
    }

    public int ID { get; set; }
    public string Name { get; set; }
    public string Image { get; set; }
    public int HP { get; set; }
    public int ATK { get; set; }
    public int DEF { get; set; }
    public int Exp { get; set; }
    public int Money { get; set; }
}
