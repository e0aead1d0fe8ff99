#!/usr/bin/env bash
# Starts the stand-ins the connector talks to (MongoDB 127.0.0.1:27017, service bus :5081, Apollo ERP :5082)
# in the background, then the connector in this terminal; Esc stops the connector and the stand-ins with it.
# Arguments go to the connector (e.g. /PASS:secret).
set -euo pipefail
cd "$(dirname "$0")/.."
out=bin/Debug/net10.0
for project in stubs/MongoServer/MongoServer.csproj stubs/ServiceBusServer/ServiceBusServer.csproj \
    stubs/ApolloServer/ApolloServer.csproj 008_MelbeVioServiceBusPluginApolloSe/MelbeVio.ServiceBus.Plugin.Apollo.Service.csproj; do
  dotnet build "$project" -nologo -v q > /dev/null
done
pids=()
trap 'kill "${pids[@]}" 2> /dev/null || true' EXIT
dotnet stubs/MongoServer/$out/MongoServer.dll 27017 & pids+=($!)
dotnet stubs/ServiceBusServer/$out/ServiceBusServer.dll & pids+=($!)
(cd stubs/ApolloServer && exec dotnet $out/ApolloServer.dll sample-records.json) & pids+=($!)
for port in 27017 5081 5082; do
  until (exec 3<> /dev/tcp/127.0.0.1/$port) 2> /dev/null; do sleep 0.5; done
done
cd 008_MelbeVioServiceBusPluginApolloSe/$out
dotnet MelbeVio.ServiceBus.Plugin.Apollo.Service.dll "$@"
