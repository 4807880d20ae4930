// Stand-in for Nova.ListView (Nova UI asset): keeps an item view for each item of its data source and binds it through the registered binders; draws nothing.
// As Nova's list binds items as they come into view, a list hidden in the hierarchy binds none until it is shown.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Nova
{
    public class ListView : MonoBehaviour
    {
        // Item prefabs, as set in the inspector; a visuals type with no prefab gets an item built
        // from its fields (see ItemBuilder).
        public List<ItemView> ItemPrefabs = new List<ItemView>();

        readonly List<Binder> binders = new List<Binder>();
        readonly List<ItemView> items = new List<ItemView>();
        IList dataSource;
        bool pending;

        class Binder
        {
            public Type DataType;
            public Type VisualsType;
            public Delegate Handler;
            public Action<IList, int, ItemVisuals> Bind;
        }

        public int DataSourceItemCount
        {
            get { return dataSource != null ? dataSource.Count : 0; }
        }

        public void AddDataBinder<TData, TVisuals>(UIEventHandler<Data.OnBind<TData>, TVisuals> binder)
            where TVisuals : ItemVisuals
        {
            binders.Add(new Binder
            {
                DataType = typeof(TData),
                VisualsType = typeof(TVisuals),
                Handler = binder,
                Bind = (source, index, visuals) =>
                    binder(new Data.OnBind<TData>((TData)source[index], index), (TVisuals)visuals, index)
            });
            // Items of a data source set before their binder came get their views now.
            if (items.Contains(null))
            {
                Rebuild();
            }
        }

        public void SetDataSource<T>(IList<T> source)
        {
            dataSource = source as IList ?? (source != null ? new List<T>(source) : null);
            Rebuild();
        }

        public IList<T> GetDataSource<T>()
        {
            return dataSource as IList<T>;
        }

        // Binds every item again.
        public void Refresh()
        {
            Rebuild();
        }

        public bool TryGetItemView(int index, out ItemView itemView)
        {
            itemView = !pending && index >= 0 && index < items.Count ? items[index] : null;
            return itemView != null;
        }

        // Binds each item to its view: the views the list holds are kept and bound again (as Nova recycles them), one is
        // made for an item that has none or whose view is of another visuals type, and those past the end are removed.
        void Rebuild()
        {
            pending = !gameObject.activeInHierarchy;
            if (pending)
            {
                return;
            }
            int count = dataSource != null ? dataSource.Count : 0;
            for (int i = items.Count - 1; i >= count; i--)
            {
                Remove(items[i]);
                items.RemoveAt(i);
            }
            for (int i = 0; i < count; i++)
            {
                Binder binder = FindBinder(dataSource[i]);
                ItemView item = i < items.Count ? items[i] : null;
                if (item != null && (binder == null || !binder.VisualsType.IsInstanceOfType(item.Visuals)))
                {
                    Remove(item);
                    item = null;
                }
                if (item == null && binder != null)
                {
                    item = CreateItem(binder.VisualsType, i);
                }
                if (i < items.Count)
                {
                    items[i] = item;
                }
                else
                {
                    items.Add(item);
                }
                if (item != null)
                {
                    binder.Bind(dataSource, i, item.Visuals);
                }
            }
        }

        void OnEnable()
        {
            if (pending)
            {
                Rebuild();
            }
        }

        static void Remove(ItemView item)
        {
            if (item != null)
            {
                item.gameObject.SetActive(false);
                Destroy(item.gameObject);
            }
        }

        Binder FindBinder(object data)
        {
            Type itemType = data != null ? data.GetType() : null;
            foreach (Binder binder in binders)
            {
                if (itemType == null ? !binder.DataType.IsValueType : binder.DataType.IsAssignableFrom(itemType))
                {
                    return binder;
                }
            }
            return null;
        }

        ItemView CreateItem(Type visualsType, int index)
        {
            foreach (ItemView prefab in ItemPrefabs)
            {
                if (prefab != null && prefab.Visuals != null && visualsType.IsInstanceOfType(prefab.Visuals))
                {
                    return ItemBuilder.Copy(prefab, prefab.name + " " + index, transform);
                }
            }
            return ItemBuilder.Build(visualsType, visualsType.Name + " " + index, transform);
        }
    }
}
