using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenveLia.Repository.Repositories.Interfaces;
using FenveLia.Wpf.Extensions.Base;
using Prism.Events;

namespace FenveLia.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels
{
    /// <summary>
    /// Published through the manager's aggregator whenever its selected item changes.
    /// </summary>
    public class RepositorySelectedItemChangedEvent<T> : PubSubEvent
    {
    }

    /// <summary>
    /// The saved items of one repository, the one selected among them, and adding and saving items.
    /// </summary>
    public class RepositoryManager<T> : BindableBase
    {
        private readonly IRepository<List<T>> _repository;
        private readonly IEventAggregator _eventAggregator;
        private T _selectedItem;

        public RepositoryManager(IRepository<List<T>> repository, IEventAggregator eventAggregator)
        {
            _repository = repository;
            _eventAggregator = eventAggregator;
            Items = new ObservableCollection<T>(_repository.Load());
        }

        public ObservableCollection<T> Items { get; }

        public T SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (SetProperty(ref _selectedItem, value))
                {
                    _eventAggregator.GetEvent<RepositorySelectedItemChangedEvent<T>>().Publish();
                }
            }
        }

        public void Add(T item)
        {
            Items.Add(item);
            SelectedItem = item;
        }

        public void Save()
        {
            _repository.Save(Items.ToList());
        }
    }
}
