using UnityEngine;

/// <summary>
/// The model of a railway carriage, made from its item type's context: its kind, its owner, its
/// health, where it stands, the carriage it carries (a locomotive's tender), and the object that
/// stands for it in the scene.
/// </summary>
public class Carriage
{
    private readonly CarriageContext _context;
    private readonly int _baseTypeId;
    private GameObject _view;

    private Carriage(CarriageContext context)
    {
        _context = context;
        _baseTypeId = context.itemUID;
        Health = context.health;
    }

    /// <summary>
    /// The id of the carriage's item type.
    /// </summary>
    public int BaseTypeID
    {
        get { return _baseTypeId; }
    }

    public ECarriageType CarriageType
    {
        get { return _context.carriageType; }
    }

    public bool IsOwnedByPlayer { get; set; }

    public float Health { get; set; }

    /// <summary>
    /// The modifier applied to the carriage, or null.
    /// </summary>
    public CarriageModifiersContext Modifiers { get; private set; }

    /// <summary>
    /// The carriage that this one carries: a locomotive's tender.
    /// </summary>
    public Carriage ContainableCarriage { get; set; }

    public Vector3 Position { get; set; }

    /// <summary>
    /// Applies the data's modifier, if it has one: the carriage's health becomes that rate of its
    /// full health.
    /// </summary>
    public void ApplyModifiers(CarriageData data)
    {
        if (data.modifiersContext != null)
        {
            Modifiers = data.modifiersContext;
            Health = _context.health * data.modifiersContext.healthRate;
        }
    }

    /// <summary>
    /// Takes the carriage out of the scene: its object goes, with the objects under it.
    /// </summary>
    public void Destroy()
    {
        if (_view != null)
        {
            Object.Destroy(_view);
            _view = null;
        }
    }

    public class Factory
    {
        private static readonly Factory _instance = new Factory();

        public static Factory Instance
        {
            get { return _instance; }
        }

        public Carriage CreateModel(CarriageContext context)
        {
            return new Carriage(context);
        }

        /// <summary>
        /// The carriage's view and controller at a station: its object stands at its position,
        /// or under the object of parent (the locomotive that carries it) when there is one.
        /// </summary>
        public void CreateStationVC(Carriage carriage, out StationCarriageView view, out StationCarriageController controller, Carriage parent)
        {
            view = CreateObject(carriage, parent).AddComponent<StationCarriageView>();
            controller = new StationCarriageController();
        }

        /// <summary>
        /// The carriage's view and controller on a train: its object stands at its position, or
        /// under the object of parent at siblingIndex when there is one, active or not.
        /// </summary>
        public void CreateViewController(Carriage carriage, out CarriageView view, out CarriageController controller, bool active, int siblingIndex, Carriage parent)
        {
            GameObject go = CreateObject(carriage, parent);
            go.transform.SetSiblingIndex(siblingIndex);
            go.SetActive(active);
            view = go.AddComponent<CarriageView>();
            controller = new CarriageController();
        }

        private static GameObject CreateObject(Carriage carriage, Carriage parent)
        {
            var go = new GameObject(carriage._context.name);
            if (parent != null)
            {
                go.transform.SetParent(parent._view.transform, false);
            }
            else
            {
                go.transform.position = carriage.Position;
            }
            carriage._view = go;
            return go;
        }
    }
}
