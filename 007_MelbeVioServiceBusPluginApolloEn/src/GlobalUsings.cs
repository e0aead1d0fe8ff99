global using MelbeVio.ServiceBus.Data.Model.Messages;
global using MelbeVio.ServiceBus.SDK.Data.Model;
global using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
global using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
global using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.Aleph;
